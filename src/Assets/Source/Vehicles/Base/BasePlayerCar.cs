using Assets.Source.DataControl.Components;
using Assets.Source.Game.Components;
using Assets.Source.Game.Race;
using Assets.Source.GarageSystem;
using Assets.Source.UI;
using Assets.Source.UI.Master;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Components;
using UnityEngine;

namespace Assets.Source.Vehicles.Base
{
  /// <summary>
  /// Player callback with a single value.
  /// </summary>
  public delegate void onPlayer(object val);
}
