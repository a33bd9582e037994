using System;
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
  /// <summary>
  /// The points of a car body where its wheels are mounted (front, rear and, on six-wheel cars,
  /// middle; left and right). PlayerCreator parents each wheel to its anchor.
  /// </summary>
  [Serializable]
  public class WheelsAnchors
  {
    public Transform anchorFL;
    public Transform anchorFR;
    public Transform anchorRL;
    public Transform anchorRR;
    /// <summary>
    /// Only used when isSixWheels is set.
    /// </summary>
    public Transform anchorML;
    public Transform anchorMR;

    public bool isSixWheels;
  }
}
