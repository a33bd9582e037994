/*
 * Declares the garage system's purchase callback, which takes one untyped value.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.GarageSystem.Components;
using Assets.Source.GarageSystem.UiWrappers;
using Assets.Source.UI;
using Assets.Source.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.GarageSystem
{
  public delegate void onPurchase (object val);
}
