/*
 * Declares parameterless trigger callbacks and one that receives a traffic car's GameObject.
 */
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;

namespace Assets.Source.Game.Components
{
  public delegate void onTrigger();
  public delegate void onEnableTrigger();
  public delegate void onDisableTrigger(GameObject trafficCar);
}
