/*
 * Declares a parameterless start callback and a car callback that takes one value.
 */
namespace Assets.Source.UI.Master
{
  public delegate void onStart();
  public delegate void onCar(object val);
}
