/*
 * Declares a trigger callback that receives a BaseTile; it is separate from
 * Game.Components.onTrigger.
 */
using Assets.Source.TileControl.Base;

namespace Assets.Source.TileControl.Components
{
  public delegate void onTrigger(BaseTile tile);
}
