/*
 * Declares a tile callback that receives one untyped value.
 */
using Assets.Source.Game.Components;
using Assets.Source.TileControl.Components;
using UnityEngine;

namespace Assets.Source.TileControl.Base
{
    public delegate void onTile(object val);
}
