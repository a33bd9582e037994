namespace Assets.Source.Vehicles.Components
{
  /// <summary>
  /// An overtake callback carrying its base score (a boxed int).
  /// </summary>
  public delegate void onOvertake(object score);
}
