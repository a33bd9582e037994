/*
 * Serializable structs that group inspector-assigned car data: dashboard numbers, the garage car,
 * the paint and wheel prefabs with their color and icon, and paired audio sources and clips.
 * Because they are structs, they are stored by value inside the owning component and appear as
 * foldouts in the Unity inspector. CarDashBoard uses ushort fields, so each of its values ranges
 * from 0 to 65535.
 */
using Assets.Source.GarageSystem.Components;
using UnityEngine;
namespace Assets.Source.DataControl.CarsData.Components
{
  [System.Serializable]
  public struct CarDashBoard
  {
    public ushort actualRealSpeed;
    public ushort distanceTravelled;
    public ushort score;
  }

  [System.Serializable]
  public struct CarObject
  {
    public GarageCar garageCarPrefab;
  }

  [System.Serializable]
  public struct PaintObject
  {
    public GaragePaint garagePaintPrefab;
    public Color garagePaintColor;
  }

  [System.Serializable]
  public struct WheelObjects
  {
    public GarageWheel garageWheelPrefab;
    public Sprite wheelIconSprite;
  }

  [System.Serializable]
  public struct CarAudio
  {
    public AudioSource engineSource;
    public AudioClip engineSoundClip;
    public AudioSource skidSource;
    public AudioClip skidSoundClip;
    public AudioSource gearBoxSource;
    public AudioClip gearShiftSoundClip;
    public AudioSource crashSoundSource;
    public AudioClip crashSoundClip;
    public AudioSource hitSoundSource;
    public AudioClip hitSoundClip;
    public AudioSource hornSource;
  }
}
