using Assets.Source.DataControl.Components;
using Assets.Source.Game.Components;
using Assets.Source.Game.Race;
using Assets.Source.GarageSystem;
using Assets.Source.UI;
using Assets.Source.UI.Master;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Components;
using UnityEngine;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.GameData;

namespace Assets.Source.Vehicles.Base
{
  /// <summary>
  /// Player callback with a single value.
  /// </summary>
  public delegate void onPlayer(object val);

  /// <summary>
  /// The player's car as the race sees it: its specs, speeds, gear and dashboard, and the crash
  /// that ends the race. The car announces itself through onPlayerRef as soon as it exists.
  /// </summary>
  public abstract class BasePlayerCar : CustomMono
  {
    #region Fields and properties
    /// <summary>
    /// Raised with the car from its Awake, so RaceMaster, TrafficMaster and UiRaceMaster hold it
    /// before the scene's next Update.
    /// </summary>
    public static event onPlayer onPlayerRef;

    /// <summary>
    /// speed is the top raw speed (the units of tilesMoveSpeed), handling the steering, braking
    /// the braking.
    /// </summary>
    public CarSpecifications carSpecs;

    /// <summary>
    /// What the HUD shows: the real speed (km/h), distance and score.
    /// </summary>
    public CarDashBoard carDashboard;

    private float _rawDrivingSpeed;
    private bool _isChangingGear;
    private int _currentRealGear = 1;

    /// <summary>
    /// Speed in the units of tilesMoveSpeed.
    /// </summary>
    public float RawDrivingSpeed
    {
      get { return _rawDrivingSpeed; }
      protected set { _rawDrivingSpeed = value; }
    }

    /// <summary>
    /// Speed in km/h: raw speed 40 at a multiplier of 2.5 gives 100.
    /// </summary>
    public float RealDrivingSpeed
    {
      get { return _rawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier; }
    }

    /// <summary>
    /// True during a gear shift, while the engine does not pull.
    /// </summary>
    public bool IsChangingGear
    {
      get { return _isChangingGear; }
      protected set { _isChangingGear = value; }
    }

    /// <summary>
    /// The gear shown on the HUD, from 1.
    /// </summary>
    public int CurrentRealGear
    {
      get { return _currentRealGear; }
      protected set { _currentRealGear = value; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// The crash that ends the race: the car stops for good at the given impact speed.
    /// </summary>
    public abstract void initializeHitAccident(float speed);

    /// <summary>
    /// Raises onPlayerRef with this car; with no listeners only a warning is logged.
    /// </summary>
    protected void sendPlayerReference()
    {
      if (onPlayerRef != null)
      {
        onPlayerRef(this);
      }
      else
      {
        Debug.LogWarning("No listeners found for event 'onPlayerRef'");
      }
    }
    #endregion
  }
}
