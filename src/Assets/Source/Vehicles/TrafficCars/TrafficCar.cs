/*
 * Drives one reusable traffic car along the scrolling road while a race is on. Each frame it moves
 * the car by the gap between the tile speed and its own speed, and it brakes or accelerates based
 * on front and rear raycasts taken every second frame. The brake lights mirror the braking state.
 * A trigger contact with the player either raises onAccident and records RaceMaster.gameoverSpeed,
 * or wrecks the car and raises onHit; contact with other traffic also wrecks it. Health lowered
 * from outside makes the car explode; wrecked and exploded cars go back through
 * TrafficMaster.resetCar, and setSpawnReference prepares a car for its next run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Components;
using Assets.Source.Game.Components.Base;
using Assets.Source.Game.Race;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using UnityEngine;

namespace Assets.Source.Vehicles.TrafficCars
{
  /// <summary>
  /// Unity adds a BoxCollider and a Rigidbody if they are missing; initializeTrafficCar then makes
  /// them a kinematic trigger without gravity, so the car reacts only to trigger events and never
  /// to physical pushes.
  /// </summary>
  [RequireComponent(typeof(BoxCollider))]
  [RequireComponent(typeof(Rigidbody))]
  public class TrafficCar : CustomMono
  {
    //PublicFields, properties.
    [Header("Health")] public float healthPoint = 100;
    /// <summary>
    /// WeaponMaster.TakeDamage lowers this value; Update explodes the car once it reaches 0 or
    /// less, and setSpawnReference restores it to healthPoint.
    /// </summary>
    public float currentHealthPoint = 100;

    [Header("Explosion")] public GameObject fireParticle;
    public GameObject explosionParts;

    /// <summary>
    /// The car's speed in tilesMoveSpeed units; updateCurrentRawDrivingSpeed changes it every frame
    /// through the backing field.
    /// </summary>
    public float CurrentRawDrivingSpeed
    {
      get { return _currentRawDrivingSpeed; }
      private set { _currentRawDrivingSpeed = value; }
    }

    [Header("Mesh components")] public GameObject meshesRootObject;

    /// <summary>
    /// When set, initializeTrafficCar scales the start speed by a random factor between 0.9 and
    /// 1.1.
    /// </summary>
    public bool isDrivingSpeedRandom;
    /// <summary>
    /// Decides whether an oncoming car adds its full speed or half of it to the tile speed in
    /// updateStraightMotion.
    /// </summary>
    public bool useSameSpeedForBackDrive;

    [Header("Wheels")]
    public List<WheelObject> wheels = new List<WheelObject>();

    /// <summary>
    /// Entered in the inspector as a real speed and converted to raw speed at Start. After that,
    /// updateStraightMotion overwrites it every frame with the current raw speed times
    /// rawToRealSpeedMultiplier, so at run time it follows the car's current real speed.
    /// </summary>
    [Header("Parameters")] public float drivingSpeed = 60f;
    /// <summary>
    /// Length of the front and rear obstacle rays.
    /// </summary>
    public float frontBackRaysDistance = 12.5f;
    /// <summary>
    /// Raw speed removed per second while braking; accelIntensity is the raw speed added per second
    /// while accelerating.
    /// </summary>
    public float brakingIntensity = 30f;
    public float accelIntensity = 5f;
    /// <summary>
    /// Becomes false once the car is wrecked or exploded: obstacle checks and light updates stop,
    /// and the speed update treats the car as braking. setSpawnReference sets it back to true.
    /// </summary>
    [ShowOnly]
    public bool isCarAlive = true;

    /// <summary>
    /// setSystems switches these four objects on and off together.
    /// </summary>
    [Header("Systems")] public GameObject overtakeModule;
    public GameObject carBrakeLights;
    public GameObject carLeftTurnLight;
    public GameObject carRightTurnLight;
    /// <summary>
    /// Read from RaceMaster at Start; updateSideValues uses its raw speed every frame, so the
    /// player car must be registered before this car starts.
    /// </summary>
    private BasePlayerCar playerCarReference;

    //Public Events.
    public static event onTrafficCar onAccident;
    /// <summary>
    /// Both events are static, so one subscription covers every traffic car. onAccident fires on a
    /// player contact that records the game-over speed; onHit fires on a milder player contact.
    /// </summary>
    public static event onTrafficCar onHit;
    
    //Non-InspectorFields, properties.
    private Vector3 _backDriveRotationDir = Vector2.zero;

    /// <summary>
    /// Set by updateCurrentRawDrivingSpeed and read by updateCarLights.
    /// </summary>
    private bool _isBraking;

    /// <summary>
    /// Only detectObstacles sets these flags, so they keep their last value between checks and
    /// after the car dies.
    /// </summary>
    private bool _isObstacleInFront;
    private bool _isObstacleBehind;
    private float _currentRawDrivingSpeed;
    private float _movingPosValue;
    private float _tileMoveSpeed;
    private float _initialRawDrivingSpeed;

    /// <summary>
    /// True for cars spawned at a BACK spawn point; it switches the motion, rotation, ray
    /// directions and collision outcome.
    /// </summary>
    public bool _isDrivingBack;

    private Vector3 _translationDirection = Vector3.zero;
    private Vector3 _rayOrigin = Vector3.zero;
    private Vector3 _rayFrontDirection = Vector3.zero;
    private Vector3 _rayBackDirection = Vector3.zero;
    private Ray _ray;
    /// <summary>
    /// Countdown for limitiedUpdate; with _counterMax at 2, obstacle detection runs on every second
    /// Update while the car is alive.
    /// </summary>
    private ushort _counter;
    private ushort _counterMax = 2;

    /// <summary>
    /// The player's real speed, refreshed every frame by updateSideValues and compared in
    /// handlePlayerCollision.
    /// </summary>
    private float _playerSpeed;
    /// <summary>
    /// Filled by isSurroundingClearCheck.
    /// </summary>
    private Collider[] inRange;

    //--------------------------------------------------Methods-------------------------------------------//
    //Unity Methods.
    public void Awake()
    {
      // Running this in Awake guarantees it finishes before Start, which is the first place
      // cTransform, cBoxCollider and cRigidBody are used.
      initializeCustomMono();
    }

    public void Start()
    {
      // initializeReferences only logs missing light objects; it does not stop initialization.
      initializeReferences();
      initializeTrafficCar();
    }

    public void Update()
    {
      // While the race is off, nothing in this Update runs, so the car neither moves nor changes
      // speed.
      if (RaceMaster.instance.IsGameOn)
      {
        // Health lowered by WeaponMaster triggers the explosion on the next Update that runs.
        if (currentHealthPoint <= 0)
        {
          ExplodeCar();
        }
        spinWheels();
        // The move uses the previous frame's speed, because the speed update runs after it;
        // obstacle flags set in limitiedUpdate affect the next frame's braking.
        updateStraightMotion();
        updateCurrentRawDrivingSpeed(ref _currentRawDrivingSpeed);
        updateCarLights();
        updateSideValues();
        limitiedUpdate();
      }
    }

    public void OnTriggerEnter(Collider player)
    {
      // This fires because the BoxCollider is a trigger on a kinematic Rigidbody; every entering
      // collider is passed on, and handlePlayerCollision filters them by tag.
      handlePlayerCollision(player);
    }

    public void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Called on reuse from a spawn point: resets direction, fire effect, health, life, overtake
    /// module and speed for the new run, since Start runs only on the first spawn.
    /// </summary>
    public void setSpawnReference(Transform spawnPoint)
    {
      // The spawn point must carry a BaseSpawnPoint; a BACK direction makes this run an oncoming
      // car.
      _isDrivingBack = spawnPoint.GetComponent<BaseSpawnPoint>().childObject.direction ==
                       BaseSpawnPoint.DIRECTION.BACK;
      fireParticle.SetActive(false);
      currentHealthPoint = healthPoint;
      isCarAlive = true;
      overtakeModule.SetActive(true);
      // Speed returns to the value fixed at Start, including any random factor from then; no new
      // random factor is drawn.
      CurrentRawDrivingSpeed = _initialRawDrivingSpeed;
    }

    //Private Methods.

    private void initializeReferences()
    {
      if (carBrakeLights == null)
      {
        Debug.LogError("Car lights array is null");
      }

      if (carLeftTurnLight == null || carRightTurnLight == null)
      {
        Debug.LogError("Car turn lights are null");
      }
    }

    private void initializeTrafficCar()
    {
      // Everything is switched on here; the turn lights are switched off again below, which leaves
      // the overtake module and the brake lights on.
      setSystems(true);
      playerCarReference = RaceMaster.instance.playerCarReference;
      // Converts the inspector's real speed to raw units: 60 at a multiplier of 2.5 gives 24.
      CurrentRawDrivingSpeed = drivingSpeed / GameDataContainer.instance.rawToRealSpeedMultiplier;
      if (isDrivingSpeedRandom)
      {
        // With a raw speed of 24, the result lies between 21.6 and 26.4.
        CurrentRawDrivingSpeed *= Random.Range(0.90f, 1.10f);
      }

      // The raw start speed; acceleration stops once speed passes it.
      _initialRawDrivingSpeed = CurrentRawDrivingSpeed;
      carLeftTurnLight.SetActive(false);
      carRightTurnLight.SetActive(false);

      // The ray directions are taken once from the orientation at Start and never updated;
      // detectObstacles only negates them for oncoming cars.
      _rayOrigin = cTransform.position;
      _rayFrontDirection = cTransform.forward;
      _rayBackDirection = -_rayFrontDirection;
      _backDriveRotationDir = new Vector3(0f, 180f, 0f);

      // A kinematic trigger body moves only through Translate and reports contacts through
      // OnTriggerEnter, without physical pushes.
      cBoxCollider.isTrigger = true;
      cRigidBody.useGravity = false;
      cRigidBody.isKinematic = true;
      cRigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
      // Starting the counter at its maximum puts the first obstacle check on the second Update.
      _counter = _counterMax;
    }


    /// <summary>
    /// Moves the car along world z by the difference between the road's scroll speed and the car's
    /// own speed.
    /// </summary>
    private void updateStraightMotion()
    {
      if (!_isDrivingBack)
      {
        _tileMoveSpeed = GameDataContainer.instance.tilesMoveSpeed;
        // Example: tiles at 40 and a car at 24 give 16, so the car moves 16 units per second
        // toward negative z; a car faster than the tiles gets a negative value and moves toward
        // positive z.
        _movingPosValue = _tileMoveSpeed - CurrentRawDrivingSpeed;

        _translationDirection.x = 0f;
        _translationDirection.y = 0f;
        _translationDirection.z = (-_movingPosValue) * Time.deltaTime;
        cTransform.Translate(_translationDirection, Space.World);
        // The multiplier converts raw speed back to real speed for the speed-difference check in
        // handlePlayerCollision.
        drivingSpeed = (_currentRawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier);
        // Rotation is forced every frame: to identity here, and to 180 degrees about Y for
        // oncoming cars.
        cTransform.rotation = Quaternion.Euler(Vector3.zero);
      }
      else
      {
        _tileMoveSpeed = GameDataContainer.instance.tilesMoveSpeed;
        // Oncoming cars add their speed: tiles at 40 and a car at 24 give 64, or 52 when half
        // speed is used.
        _movingPosValue = useSameSpeedForBackDrive
          ? _tileMoveSpeed + CurrentRawDrivingSpeed
          : _tileMoveSpeed + CurrentRawDrivingSpeed / 2f;

        _translationDirection.x = 0f;
        _translationDirection.y = 0f;
        _translationDirection.z = (-_movingPosValue) * Time.deltaTime;
        cTransform.Translate(_translationDirection, Space.World);
        drivingSpeed = (_currentRawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier);
        cTransform.rotation = Quaternion.Euler(_backDriveRotationDir);
      }
    }

    private void limitiedUpdate()
    {
      // Only living cars scan for obstacles; a dead car keeps the last flags it had.
      if (isCarAlive)
      {
        _counter--;
        if (_counter <= 0)
        {
          detectObstacles();
          // The counter is reset as soon as it reaches 0, so the ushort is never decremented below
          // zero.
          _counter = _counterMax;
        }
      }
    }

    private void spinWheels()
    {
      // Each wheel receives the current raw speed.
      wheels.ForEach(wo => { wo.spinWheel(_currentRawDrivingSpeed); });
    }

    /// <summary>
    /// First picks a braking state from the obstacle flags and whether the car is alive, then
    /// changes the referenced speed. Braking lowers the speed while it is above zero; otherwise the
    /// speed rises while it is at or below the start speed.
    /// </summary>
    private void updateCurrentRawDrivingSpeed(ref float value)
    {
      //car was hit.
      if (_isObstacleInFront || !isCarAlive)
      {
        // An obstacle in front, or a dead car, asks for braking.
        _isBraking = true;
      }

      //back smash.
      if (_isObstacleBehind && value <= _initialRawDrivingSpeed)
      {
        // This check runs after the front rule, so an obstacle behind while at or below start
        // speed cancels braking even when something is ahead or the car is dead.
        _isBraking = false;
      }

      // If none of the three rules matches, for example an obstacle behind while faster than start
      // speed, the previous braking state is kept.
      if (!_isObstacleInFront && !_isObstacleBehind && isCarAlive)
      {
        _isBraking = false;
      }

      //braking.
      if (_isBraking && value > 0f)
      {
        // At brakingIntensity 30 and 0.02 s per frame, this removes 0.6 per frame; the last step
        // may end a little below zero, after which braking no longer changes the speed.
        value -= Time.deltaTime * brakingIntensity;
      }

      //acceleration.
      if (!_isBraking && value <= _initialRawDrivingSpeed)
      {
        // At accelIntensity 5, this adds 0.1 per 0.02 s frame; the last step may pass the start
        // speed slightly, and that stops further acceleration.
        value += Time.deltaTime * accelIntensity;
      }
    }

    private void updateCarLights()
    {
      // After the car dies, its lights are left to setSystems and the blink coroutines.
      if (isCarAlive)
      {
        if (_isBraking)
        {
          // SetActive is only called when the state actually changes.
          if (!carBrakeLights.activeSelf)
          {
            carBrakeLights.SetActive(true);
          }
        }
        else
        {
          if (carBrakeLights.activeSelf)
          {
            carBrakeLights.SetActive(false);
          }
        }
      }
    }


    private void updateSideValues()
    {
      // Converting the player's raw speed to real speed makes it comparable with drivingSpeed.
      _playerSpeed = playerCarReference.RawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier;
    }

    private void detectObstacles()
    {
      // The rays start 1 unit above the car's pivot.
      _rayOrigin = new Vector3(cTransform.position.x,
        cTransform.position.y + 1f,
        cTransform.position.z);

      if (!_isDrivingBack)
      {
      // Ray normalizes its direction, so the reach comes from the frontBackRaysDistance argument
      // to Raycast, not from the scaled direction.
      _ray = new Ray(_rayOrigin, _rayFrontDirection * frontBackRaysDistance);
      RaycastHit _hit;

      // Through COLLISION_LAYER_MASK, only the traffic and player layers count as obstacles.
      if (Physics.Raycast(_ray, out _hit, frontBackRaysDistance, Constants.COLLISION_LAYER_MASK))
      {
        _isObstacleInFront = true;
        Debug.DrawRay(_ray.origin, _ray.direction * frontBackRaysDistance, Color.red);
      }
      else
      {
        _isObstacleInFront = false;
      }

      _ray = new Ray(_rayOrigin, _rayBackDirection * frontBackRaysDistance);
      if (Physics.Raycast(_ray, out _hit, frontBackRaysDistance, Constants.COLLISION_LAYER_MASK)
      )
      {
        _isObstacleBehind = true;
        Debug.DrawRay(_ray.origin, _ray.direction * frontBackRaysDistance, Color.red);
      }
      else
      {
        _isObstacleBehind = false;
      }

      // Debug.DrawRay lines appear only in the editor's Scene view and have no effect on
      // detection.
      Debug.DrawRay(_ray.origin, _rayFrontDirection * frontBackRaysDistance, Color.green);
      Debug.DrawRay(_ray.origin, _rayBackDirection * frontBackRaysDistance, Color.yellow);
      }
      else
      {
        //for back driving purposes.(opposite direction detection).
        _ray = new Ray(_rayOrigin, _rayFrontDirection * frontBackRaysDistance * -1f);
        // Oncoming cars swap the rays: the front check points opposite _rayFrontDirection, and the
        // rear check points opposite _rayBackDirection.
        RaycastHit _hit;

        if (Physics.Raycast(_ray, out _hit, frontBackRaysDistance, Constants.COLLISION_LAYER_MASK))
        {
          _isObstacleInFront = true;
          Debug.DrawRay(_ray.origin, _ray.direction * frontBackRaysDistance, Color.red);
        }
        else
        {
          _isObstacleInFront = false;
        }

        _ray = new Ray(_rayOrigin, _rayBackDirection * frontBackRaysDistance * -1f);
        if (Physics.Raycast(_ray, out _hit, frontBackRaysDistance, Constants.COLLISION_LAYER_MASK)
        )
        {
          _isObstacleBehind = true;
          Debug.DrawRay(_ray.origin, _ray.direction * frontBackRaysDistance, Color.red);
        }
        else
        {
          _isObstacleBehind = false;
        }

        Debug.DrawRay(_ray.origin, _rayFrontDirection * frontBackRaysDistance * -1f, Color.green);
        Debug.DrawRay(_ray.origin, _rayBackDirection * frontBackRaysDistance * -1f, Color.yellow);
      }
    }

    /// <summary>
    /// Picks a neighbour of lastSpawnPoint among the spawn points that match the driving direction,
    /// writes it back to lastSpawnPoint, and reports the step taken through direction. The filtered
    /// list is rebuilt on every call from ForwardSpawnPoint or BackSpawnPoint components.
    /// </summary>
    private Transform getNextGuideTransform(List<Transform> trafficSpawnPoints, ref Transform lastSpawnPoint,
      ref int direction)
    {
      List<Transform> permittedSpawnPoints = new List<Transform>();

      if (!_isDrivingBack)
      {
        trafficSpawnPoints.ForEach(tsp =>
        {
          if (tsp.GetComponent<ForwardSpawnPoint>())
          {
            permittedSpawnPoints.Add(tsp);
          }
        });
      }
      else
      {
        trafficSpawnPoints.ForEach(tsp =>
        {
          if (tsp.GetComponent<BackSpawnPoint>())
          {
            permittedSpawnPoints.Add(tsp);
          }
        });
      }

      int size, lastIndex;
      int current = 0, next = 0, nextSign = 0;

      size = permittedSpawnPoints.Count;
      lastIndex = size - 1;
      // If lastSpawnPoint is not in the filtered list, current stays 0 and the first rule applies.
      if (permittedSpawnPoints.Contains(lastSpawnPoint))
      {
        current = permittedSpawnPoints.IndexOf(lastSpawnPoint);
      }
      else
      {
        Debug.Log("List doesn't contain targeted element");
      }

      //first rule: if current is first(0), then next is 1, who gets direction 1.
      if (current == 0)
      {
        // This reads index 1, so at least two permitted points are required.
        next = 1;
        direction = 1;
        lastSpawnPoint = permittedSpawnPoints[next];
        return lastSpawnPoint;
      }

      //second rule: if current is last(size - 1), then next is size - 2, who gets direction -1.
      if (current == lastIndex)
      {
        // Example: with four points and current at 3, next is 2 and direction is -1.
        next = current - 1;
        direction = -1;
        lastSpawnPoint = permittedSpawnPoints[next];
        return lastSpawnPoint;
      }

      //third rule: if current is in between (not first and not last items),
      //then randomly next is current - 1 or current + 1, who gets direction -1 or 1.
      nextSign = TrafficRacerUtility.HelperMethods.getRandomSign();
      next = current + nextSign;
      direction = nextSign;
      lastSpawnPoint = permittedSpawnPoints[next];
      return lastSpawnPoint;
    }

    /// <summary>
    /// Reports whether no other traffic or player collider lies within 15 units. It is clear when
    /// the sphere finds nothing or only this car's own collider, and not clear when it finds two or
    /// more.
    /// </summary>
    private bool isSurroundingClearCheck()
    {
      const int _layerMask = Constants.COLLISION_LAYER_MASK;
      this.inRange = Physics.OverlapSphere(this.cTransform.position, Constants.OVERLAP_SPHERE_RADIUS_15, _layerMask);

      if (this.inRange.Length == 1)
      {
        // A single hit counts as clear only if it belongs to this car's own GameObject.
        int _count = this.inRange.ToList().Where(c => (c.gameObject == this.cGameObject)).ToList().Count;

        if (_count == 1)
        {
          return true;
        }

        return false;
      }

      if (this.inRange.Length > 1)
      {
        return false;
      }

      return true;
    }

    private void debugDrawGizmos()
    {
    }


    /// <summary>
    /// Decides the outcome of a trigger contact by its tag; contacts with any other tag are
    /// ignored.
    /// </summary>
    private void handlePlayerCollision(Collider other)
    {
      if (other.tag == Constants.TAG_PLAYER)
      {
        // Both values are real speeds: a player at 120 against a car at 60 gives a difference of
        // 60.
        float _diff = Mathf.Abs(_playerSpeed - drivingSpeed);
        // A difference above allowedMaximumOfSpeedDifference, or any contact with an oncoming car,
        // takes the accident branch; that branch neither checks nor clears isCarAlive.
        if (_diff > GameDataContainer.instance.allowedMaximumOfSpeedDifference || _isDrivingBack)
        {
          fireParticle.SetActive(true);
          // Records the car's speed relative to the road at impact: for example, 16 for tiles at
          // 40 and a car at 24, or 64 for an oncoming car.
          RaceMaster.instance.gameoverSpeed = _movingPosValue;
          sendAccident();
        }
        else
        if (isCarAlive)
        {
          // A slow enough contact wrecks the car only once: it raises onHit, blinks, and is reset
          // after 3 s.
          sendHit();
          fireParticle.SetActive(true);
          StartCoroutine(handleAccident(false));
          // StartCoroutine runs each coroutine up to its first yield, so this call switches off
          // the turn lights that handleAccident's coroutines have just turned on.
          setSystems(false);
          isCarAlive = false;
        }
      }

      // Contact with another traffic car wrecks this car the same way, but raises no event and
      // happens only once.
      if (other.tag == Constants.TAG_TRAFFIC_CAR)
        if (isCarAlive)
        {
          fireParticle.SetActive(true);
          StartCoroutine(handleAccident(false));
          setSystems(false);
          isCarAlive = false;
        }
    }

    /// <summary>
    /// Sends the car straight back to TrafficMaster without the blinking delay; Update calls this
    /// on every run while health is at or below 0.
    /// </summary>
    public void ExplodeCar()
    {
      setSystems(false);
      isCarAlive = false;
      TrafficMaster.instance.resetCar(cGameObject);
    }

    private void sendAccident()
    {
      // Both events are raised with no arguments; when there are no subscribers, only a warning is
      // logged.
      if (onAccident != null)
      {
        onAccident();
      }
      else
      {
        Debug.LogWarning("No listeners found for event 'onAccident'");
      }
    }

    private void sendHit()
    {
      if (onHit != null)
      {
        onHit();
      }
      else
      {
        Debug.LogWarning("No listeners found for event 'onHit'");
      }
    }

    /// <summary>
    /// Switches the overtake module, the brake lights and both turn lights together.
    /// </summary>
    private void setSystems(bool isOn)
    {
      overtakeModule.SetActive(isOn);
      carBrakeLights.SetActive(isOn);
      carLeftTurnLight.SetActive(isOn);
      carRightTurnLight.SetActive(isOn);
    }

    /// <summary>
    /// Runs the wreck sequence. Unless isGameOver is set, it blinks the systems for 2 s (8 steps of
    /// 0.25 s). It blinks both turn lights for 4 s, and after 3 s it returns the car to
    /// TrafficMaster, before the turn-light blinking has finished.
    /// </summary>
    private IEnumerator handleAccident(bool isGameOver)
    {
      if (!isGameOver)
      {
        StartCoroutine(blinkCar(8));
      }

      StartCoroutine(blinkTurnLights(8, -1));
      StartCoroutine(blinkTurnLights(8, 1));

      yield return new WaitForSeconds(3f);
      TrafficMaster.instance.resetCar(cGameObject);
    }

    /// <summary>
    /// Starts with the systems off and alternates on each step; with 8 steps, the last step
    /// switches them on.
    /// </summary>
    private IEnumerator blinkCar(int amount)
    {
      bool isOn = false;
      while (amount > 0)
      {
        setSystems(isOn);
        isOn = !isOn;
        amount--;
        yield return new WaitForSeconds(0.25f);
      }
    }

    /// <summary>
    /// Blinks the left light for side -1 or the right light for side 1, starting on and toggling
    /// every 0.5 s, then switches that light off.
    /// </summary>
    private IEnumerator blinkTurnLights(int amountOfBlinks, int side)
    {
      bool isOn = true;

      if (side == -1)
      {
        while (amountOfBlinks > 0)
        {
          carLeftTurnLight.SetActive(isOn);
          isOn = !isOn;
          amountOfBlinks--;
          yield return new WaitForSeconds(0.5f);
        }
        carLeftTurnLight.SetActive(false);
      }
      if (side == 1)
      {
        while (amountOfBlinks > 0)
        {
          carRightTurnLight.SetActive(isOn);
          isOn = !isOn;
          amountOfBlinks--;
          yield return new WaitForSeconds(0.5f);
        }
        carRightTurnLight.SetActive(false);
      }
      else
      {
        // This branch is also reached after the left-light loop, because side -1 fails the side ==
        // 1 test; it adds one frame's wait.
        yield return null;
      }
    }
  }
}
