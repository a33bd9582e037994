/*
 * Serializable structs that group a vehicle's inspector settings: the body transform, mesh and
 * paint color; mass and tilt amounts; and the axles with a wheel turn angle. As structs they are
 * copied on assignment, so an edited copy must be written back to the owning field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
  [System.Serializable]
  public struct CarBody
  {
    public Transform vehicleBodyTransform;
    public MeshRenderer vehicleMesh;
    public Color paintColor;
  }

  [System.Serializable]
  public struct CarPhysics
  {
    public float vehicleMass ;
    public float forwardTiltAmount ;
    public float sideTiltAmount ;
  }

  [System.Serializable]
  public struct CarWheels
  {
    [SerializeField]
    public List<Axle> axles;
    public float wheelTurnAngle;
  }
}
