/*
 * Declares a purchase callback that takes an object array; it is distinct from
 * GarageSystem.onPurchase.
 */
namespace Assets.Source.UI
{
  public delegate void onPurchase(object[] args);
}
