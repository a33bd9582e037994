namespace Assets.Source.Vehicles.TrafficCars
{
  /// <summary>
  /// A parameterless traffic car callback (accident, hit).
  /// </summary>
  public delegate void onTrafficCar();
}
