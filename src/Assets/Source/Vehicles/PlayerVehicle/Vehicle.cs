using System.Collections.Generic;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Race;
using Assets.Source.InputControl.Base;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;

namespace Assets.Source.Vehicles.PlayerVehicle
{
    /// <summary>
    /// The player's car, added at runtime by PlayerCreator, which then sets its specs, wheels,
    /// physics, body and audio sources (so none of them is needed before Start). The car keeps its
    /// z: driving writes its raw speed to tilesMoveSpeed and the world moves past it; steering
    /// moves it sideways on the road.
    /// </summary>
    public class Vehicle : BasePlayerCar, IMessaging
    {
        #region Fields
        /// <summary>
        /// Raised with a coin's object when the car touches it (CoinsMaster counts it).
        /// </summary>
        public static event onTouchCoin onTouchCoin;

        public CarWheels carWheels;
        public CarPhysics carPhysics;
        public CarBody carBody;
        public CarAudio carAudio;

        /// <summary>
        /// Seconds from standstill to top speed at full throttle, shifts aside.
        /// </summary>
        [Header("Driving")]
        public float accelerationTime = 8f;
        /// <summary>
        /// Raw speed lost per second with no drive input, and the rate at which a speed above the
        /// limit (after a boost) falls back to it.
        /// </summary>
        public float coastDeceleration = 3f;
        /// <summary>
        /// How far above its top speed a boost may push the car: 0.2 is 20 percent.
        /// </summary>
        public float nitroOverspeed = 0.2f;

        /// <summary>
        /// The car stays within this distance of x = 0.
        /// </summary>
        [Header("Steering")]
        public float roadHalfWidth = 7.5f;
        /// <summary>
        /// Sideways units per second per point of handling at full steer: handling 50 gives 5.
        /// </summary>
        public float handlingToSideSpeed = 0.1f;
        /// <summary>
        /// Raw speed from which steering works fully; below it, it fades out to none at standstill.
        /// </summary>
        public float fullSteerSpeed = 5f;

        /// <summary>
        /// Fractions of the top speed at which gears 2, 3, 4 and 5 begin.
        /// </summary>
        [Header("Gears")]
        public float[] gearShiftPoints = { 0.15f, 0.32f, 0.5f, 0.72f };
        /// <summary>
        /// Seconds of a shift, during which the engine does not pull.
        /// </summary>
        public float shiftTime = 0.3f;
        /// <summary>
        /// A downshift waits until the speed is this fraction of the top speed below the shift
        /// point, so the gear does not flicker around it.
        /// </summary>
        public float downShiftMargin = 0.05f;

        /// <summary>
        /// How fast the lean follows its target (per second).
        /// </summary>
        [Header("Body lean")]
        public float tiltSmoothing = 5f;

        [Header("Sounds")]
        public float minEnginePitch = 0.8f;
        public float maxEnginePitch = 2.0f;
        /// <summary>
        /// Braking at least this hard (drive input -0.5 or lower) above this real speed skids.
        /// </summary>
        public float skidBrakeInput = 0.5f;
        public float skidMinRealSpeed = 60f;

        private Controls _control;
        private bool _isCrashed;
        private float _shiftTimer;
        private float _acceleration;
        private float _forwardTilt;
        private float _sideTilt;
        private Quaternion _bodyInitialRotation = Quaternion.identity;
        private Vector3 _position;
        #endregion

        #region Unity Methods
        public void Awake()
        {
            initializeCustomMono();
            sendPlayerReference();
        }

        public void OnEnable()
        {
            subscribe();
        }

        public void OnDisable()
        {
            unsubscribe();
        }

        /// <summary>
        /// Runs after PlayerCreator has filled the body and audio fields.
        /// </summary>
        public void Start()
        {
            applyPaint();
            initializeBody();
            initializeAudio();
        }

        /// <summary>
        /// The car drives only while the race is on and it has not crashed; the world's speed is
        /// written every frame so the road, traffic and trackers follow the car.
        /// </summary>
        public void Update()
        {
            if (!RaceMaster.instance.IsGameOn || _isCrashed)
            {
                carAudio.engineSource.Stop();
                carAudio.skidSource.Stop();
                return;
            }

            _control = InputMaster.instance.control;

            updateGears();
            updateDrivingSpeed(_control.driveInput);
            GameDataContainer.instance.tilesMoveSpeed = RawDrivingSpeed;

            updateSideMotion(_control.steerInput);
            updateWheels(_control.steerInput);
            updateBodyTilt(_control.steerInput);
            updateDashboard();
            updateSounds(_control.driveInput);

            if (_control.isUsingHorn)
            {
                carAudio.hornSource.Play();
            }
        }

        public void OnTriggerEnter(Collider other)
        {
            if (other.tag == Constants.TAG_COIN)
            {
                sendTouchCoin(other.gameObject);
            }
        }
        #endregion

        #region Public Methods
        public void initializeSpecifications(CarSpecifications specs)
        {
            carSpecs = specs;
            RawDrivingSpeed = 0f;
            CurrentRealGear = 1;
            IsChangingGear = false;
        }

        /// <summary>
        /// Stops the car and the world for good, plays the crash and sends the onCrash event with
        /// the impact speed and the distance driven. A second call does nothing.
        /// </summary>
        public override void initializeHitAccident(float speed)
        {
            if (_isCrashed)
            {
                return;
            }

            _isCrashed = true;
            RawDrivingSpeed = 0f;
            IsChangingGear = false;
            _shiftTimer = 0f;
            GameDataContainer.instance.tilesMoveSpeed = 0f;
            carDashboard.actualRealSpeed = 0;

            carAudio.engineSource.Stop();
            carAudio.skidSource.Stop();
            carAudio.crashSoundSource.Play();

            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("speed", speed);
            data.Add("distance", RaceMaster.instance.DistanceTraveled);
            new AnalyticEventOnCrash(GameEvent.onCrash, data);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Paints the body's colour material the way GarageCar.setPaint does.
        /// </summary>
        private void applyPaint()
        {
            foreach (Material mat in carBody.vehicleMesh.materials)
            {
                if (mat.name == "BodyMeshColor (Instance)")
                {
                    mat.SetColor("_BaseColor", carBody.paintColor);
                }
            }
        }

        private void initializeBody()
        {
            _bodyInitialRotation = carBody.vehicleBodyTransform.localRotation;
        }

        private void initializeAudio()
        {
            setUpSource(carAudio.engineSource, carAudio.engineSoundClip, true);
            setUpSource(carAudio.skidSource, carAudio.skidSoundClip, true);
            setUpSource(carAudio.gearBoxSource, carAudio.gearShiftSoundClip, false);
            setUpSource(carAudio.crashSoundSource, carAudio.crashSoundClip, false);
            setUpSource(carAudio.hitSoundSource, carAudio.hitSoundClip, false);
        }

        /// <summary>
        /// Full throttle pulls hardest at low speed (1.5 times the average) and least near the top
        /// (0.5 times); nitro's drive of 3 pulls three times as hard and may pass the top speed by
        /// nitroOverspeed. Nothing pulls during a shift.
        /// </summary>
        private void updateDrivingSpeed(float drive)
        {
            float topSpeed = carSpecs.speed;
            float speed = RawDrivingSpeed;
            float previousSpeed = speed;
            float deltaTime = Time.deltaTime;

            if (drive > 0f)
            {
                float limit = drive > 1f ? topSpeed * (1f + nitroOverspeed) : topSpeed;

                if (speed < limit)
                {
                    if (!IsChangingGear)
                    {
                        float pull = Mathf.Lerp(1.5f, 0.5f, getSpeedFraction());
                        speed = Mathf.Min(speed + drive * getAverageAcceleration() * pull * deltaTime, limit);
                    }
                }
                else
                {
                    // Above the limit once the boost ends: back down to the top speed.
                    speed = Mathf.Max(speed - coastDeceleration * deltaTime, limit);
                }
            }
            else if (drive < 0f)
            {
                speed += drive * carSpecs.braking * deltaTime;
            }
            else
            {
                speed -= coastDeceleration * deltaTime;
            }

            RawDrivingSpeed = Mathf.Max(speed, 0f);
            _acceleration = deltaTime > 0f ? (RawDrivingSpeed - previousSpeed) / deltaTime : 0f;
        }

        /// <summary>
        /// The gear follows the speed; each change starts a shift of shiftTime seconds and plays
        /// the gear box.
        /// </summary>
        private void updateGears()
        {
            if (IsChangingGear)
            {
                _shiftTimer -= Time.deltaTime;
                if (_shiftTimer <= 0f)
                {
                    IsChangingGear = false;
                }
            }

            // One shift at a time: the next waits until this one is done.
            if (IsChangingGear)
            {
                return;
            }

            int gearsCount = gearShiftPoints.Length + 1;
            int gear = CurrentRealGear;
            float fraction = getSpeedFraction();

            if (gear < gearsCount && fraction >= gearShiftPoints[gear - 1])
            {
                shiftGear(gear + 1);
            }
            else if (gear > 1 && fraction < gearShiftPoints[gear - 2] - downShiftMargin)
            {
                shiftGear(gear - 1);
            }
        }

        private void shiftGear(int gear)
        {
            CurrentRealGear = gear;
            IsChangingGear = true;
            _shiftTimer = shiftTime;
            carAudio.gearBoxSource.Play();
        }

        /// <summary>
        /// Sideways speed follows steer input and handling, fades out toward standstill, and the
        /// car stays on the road.
        /// </summary>
        private void updateSideMotion(float steer)
        {
            if (RawDrivingSpeed <= 0f)
            {
                return;
            }

            float sideSpeed = steer * carSpecs.handling * handlingToSideSpeed * getSteerFactor();

            _position = cTransform.position;
            _position.x = Mathf.Clamp(_position.x + sideSpeed * Time.deltaTime, -roadHalfWidth, roadHalfWidth);
            cTransform.position = _position;
        }

        /// <summary>
        /// Every axle rolls with the raw speed; the front axle's wheels turn with the steer input.
        /// </summary>
        private void updateWheels(float steer)
        {
            float turnAngle = steer * carWheels.wheelTurnAngle;

            foreach (Axle axle in carWheels.axles)
            {
                updateWheel(axle.leftWheel, axle.axleType, turnAngle);
                updateWheel(axle.rightWheel, axle.axleType, turnAngle);
            }
        }

        private void updateWheel(WheelObject wheel, Axle.AXLE axleType, float turnAngle)
        {
            wheel.spinWheel(RawDrivingSpeed);

            if (axleType == Axle.AXLE.FRONT)
            {
                wheel.steerWheel(turnAngle);
            }
        }

        /// <summary>
        /// The nose lifts while accelerating and dips while braking, by up to forwardTiltAmount
        /// degrees; the body leans out of a turn by up to sideTiltAmount degrees.
        /// </summary>
        private void updateBodyTilt(float steer)
        {
            float averageAcceleration = getAverageAcceleration();
            float accelerationAmount = averageAcceleration > 0f
                ? Mathf.Clamp(_acceleration / averageAcceleration, -1f, 1f)
                : 0f;

            float forwardTarget = -accelerationAmount * carPhysics.forwardTiltAmount;
            float sideTarget = Mathf.Clamp(steer, -1f, 1f) * carPhysics.sideTiltAmount * getSteerFactor();

            float smoothing = Mathf.Clamp01(tiltSmoothing * Time.deltaTime);
            _forwardTilt = Mathf.Lerp(_forwardTilt, forwardTarget, smoothing);
            _sideTilt = Mathf.Lerp(_sideTilt, sideTarget, smoothing);

            carBody.vehicleBodyTransform.localRotation = _bodyInitialRotation * Quaternion.Euler(_forwardTilt, 0f, _sideTilt);
        }

        private void updateDashboard()
        {
            carDashboard.actualRealSpeed = (ushort)Mathf.Clamp(RealDrivingSpeed, 0f, ushort.MaxValue);
            carDashboard.distanceTravelled = (ushort)Mathf.Clamp(RaceMaster.instance.DistanceTraveled, 0, ushort.MaxValue);
            carDashboard.score = (ushort)Mathf.Clamp(RaceMaster.instance.TotalScore, 0, ushort.MaxValue);
        }

        /// <summary>
        /// The engine runs while the race does (not while it is paused); its pitch climbs through
        /// each gear and drops on a shift up. Hard braking at speed skids.
        /// </summary>
        private void updateSounds(float drive)
        {
            AudioSource engine = carAudio.engineSource;

            if (Time.timeScale > 0f)
            {
                engine.pitch = Mathf.Lerp(minEnginePitch, maxEnginePitch, getGearFraction());
                if (!engine.isPlaying)
                {
                    engine.Play();
                }
            }
            else
            {
                engine.Stop();
            }

            bool isSkidding = drive <= -skidBrakeInput && RealDrivingSpeed >= skidMinRealSpeed && Time.timeScale > 0f;

            if (isSkidding)
            {
                if (!carAudio.skidSource.isPlaying)
                {
                    carAudio.skidSource.Play();
                }
            }
            else
            {
                carAudio.skidSource.Stop();
            }
        }

        /// <summary>
        /// Speed as a fraction of the top speed (above 1 while boosting past it).
        /// </summary>
        private float getSpeedFraction()
        {
            return carSpecs.speed > 0 ? RawDrivingSpeed / carSpecs.speed : 0f;
        }

        /// <summary>
        /// Where the speed is within the current gear's range, from 0 to 1.
        /// </summary>
        private float getGearFraction()
        {
            int gear = CurrentRealGear;
            float low = gear > 1 ? gearShiftPoints[gear - 2] : 0f;
            float high = gear <= gearShiftPoints.Length ? gearShiftPoints[gear - 1] : 1f;

            return Mathf.InverseLerp(low, high, getSpeedFraction());
        }

        private float getAverageAcceleration()
        {
            return accelerationTime > 0f ? carSpecs.speed / accelerationTime : carSpecs.speed;
        }

        private float getSteerFactor()
        {
            return fullSteerSpeed > 0f ? Mathf.Clamp01(RawDrivingSpeed / fullSteerSpeed) : 1f;
        }

        private void setUpSource(AudioSource source, AudioClip clip, bool loop)
        {
            source.playOnAwake = false;
            source.loop = loop;
            source.clip = clip;
        }
        #endregion

        #region Events Methods
        void receiveHit()
        {
            carAudio.hitSoundSource.Play();
        }

        /// <summary>
        /// Raises onTouchCoin; with no listeners only a warning is logged.
        /// </summary>
        private void sendTouchCoin(GameObject coin)
        {
            if (onTouchCoin != null)
            {
                onTouchCoin(coin);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onTouchCoin'");
            }
        }
        #endregion

        #region Infrastructural Methods
        public void subscribe()
        {
            TrafficCar.onHit += receiveHit;
        }

        public void unsubscribe()
        {
            TrafficCar.onHit -= receiveHit;
        }
        #endregion
    }
}
