using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.GarageSystem.Components;
using Assets.Source.UI;
using UnityEngine;

namespace Assets.Source.GarageSystem.UiWrappers
{
}
