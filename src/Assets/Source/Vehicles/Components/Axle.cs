using System;

namespace Assets.Source.Vehicles.Components
{
  /// <summary>
  /// One axle of the player's car: its place on the car and its two wheels. Only the FRONT axle
  /// steers; every axle spins.
  /// </summary>
  [Serializable]
  public class Axle
  {
    public enum AXLE { FRONT, REAR, MIDDLE }

    public AXLE axleType;
    public WheelObject leftWheel;
    public WheelObject rightWheel;
  }
}
