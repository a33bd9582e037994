/*
 * Contract for a tile to return the Transform of its connection point.
 */
using UnityEngine;

namespace Assets.Source.TileControl.Components
{
  public interface ITile
  {
    Transform getTileConnectionPoint();
  }
}
