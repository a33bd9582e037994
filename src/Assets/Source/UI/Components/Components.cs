/*
 * Declares cancel and confirm callbacks, each receiving one untyped value.
 */
namespace Assets.Source.UI.Components
{
  public delegate void onCancel(object val);
  public delegate void onConfirm(object val);

}
