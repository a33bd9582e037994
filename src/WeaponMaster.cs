/*
 * Fires the weapon. When the fire button is pressed and the cooldown has run out, it plays the
 * shot effects and sound, shakes the camera, and raycasts along world z from a series of fire
 * points. After a delay that grows with target distance at lower road speeds, one shared explosion
 * object is moved to the hit point and its particles and sound replay. A TrafficCar or
 * TrafficObstacle that was hit then loses damage health points. While the explosion plays, it
 * drifts back with the scrolling road, and a slider shows cooldown progress.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;
using UnityEngine.UI;

public class WeaponMaster : MonoBehaviour
{
  [Header("Weapon")]
  public float coolDown = 2.0f;
  /// <summary>
  /// The default of 100 equals TrafficCar's default healthPoint, so one hit takes such a car to 0,
  /// and it explodes on its next Update.
  /// </summary>
  public float damage = 100f;
  /// <summary>
  /// Sets both the miss distance and the delay scale; the raycasts reach ten times this value, 300
  /// by default.
  /// </summary>
  public float shootDist = 30.0f;
  public Slider cooldownSlider;
  public ParticleSystem[] shootParcticles;

  private float _coolDown;

  [Header("Fire Points")]
  public Transform mainFirePoint;
  public Transform lowFirePoint;
  public Transform[] firePoints;

  public GameObject explosionPrefap;
  public GameObject carFirePrefab;
  private float sliderValue;

  [Header("Camera Shaker")]
  public float shakeAmount = 0.1f;

  [Header("Weapon & Explosion Sounds")]
  public AudioClip tankShootSound;
  public AudioClip tankExplosionSound;
  public AudioClip obstacleExplosionSound;
  private AudioSource tankShootSource;
  private AudioSource tankExplosionSource;

  private GameObject explosionGO;
  private ParticleSystem explosionPS;
  private ParticleSystem[] shootExplosionPS;

  void Start()
  {
    // One explosion instance is created up front and reused by every shot, so each new shot
    // restarts it at the new position.
    explosionGO = Instantiate(explosionPrefap, Vector3.zero, Quaternion.identity);
    // explosionPS is the first particle system found; it decides whether Update keeps moving the
    // explosion.
    explosionPS = explosionGO.GetComponentInChildren<ParticleSystem>();
    shootExplosionPS = explosionGO.GetComponentsInChildren<ParticleSystem>();

    initializeAudio();

  }

  void Update()
  {
    if (explosionPS.isPlaying)
    {
      ParticlesMotion(explosionGO.transform);
    }
    
    _coolDown -= Time.deltaTime;
    // The slider is updated every frame, before the cooldown can be reset below.
    cooldownSlider.value = UpdateSliderValue();

    // The cooldown must be strictly below zero; since _coolDown starts at 0 and is decremented
    // first, the very first frame can already fire.
    if (InputMaster.instance.fireButton.buttonPressed && _coolDown < 0.0f)
    {
      _coolDown = coolDown;
      //Shows Particles
 
      foreach (ParticleSystem particle in shootParcticles)
      {
        particle.Play();
      }
      
      tankShootSource.Play();

      //Coroutines
      StartCoroutine("CameraShaker");
      // Both coroutines are started by name, so renaming either method breaks the call without any
      // compile error.
      StartCoroutine("StartFire");
    }

  }

  private float UpdateSliderValue()
  {
    // Example with coolDown 2: just after a shot _coolDown is about 2, giving about 0; after 1 s
    // it gives 50; at 0 it gives 100; below 0 the value exceeds 100.
    sliderValue = ((coolDown - _coolDown) / coolDown) * 100;
    // Values at or below 0 occur only while _coolDown is at least coolDown, and they are shown as
    // full.
    if (sliderValue <= 0) return 100;
    return sliderValue;
  }
  protected void initializeAudio()
  {
    // Two AudioSources are added at run time, one for each clip, and they play only when called.
    this.tankShootSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    tankShootSource.playOnAwake = false;
    tankShootSource.maxDistance = 50.0f;
    tankShootSource.clip = this.tankShootSound;

    this.tankExplosionSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    tankExplosionSource.playOnAwake = false;
    tankExplosionSource.maxDistance = 50.0f;
    tankExplosionSource.clip = this.tankExplosionSound;
  }

  private IEnumerator StartFire()
  {
    GameObject target = null;

    Vector3 firePos = Fire(out target);
    // The road's real speed: tile speed times the multiplier.
    float realSpeed = GameDataContainer.instance.tilesMoveSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier;

    var waitExplosionValue =0f;
    //wait 
    if (realSpeed < 120.0f)
    {
      // Example: a target 60 units away with shootDist 30 gives 2, so the explosion waits 1 s; at
      // a real speed of 120 or more, the wait is 0.
      waitExplosionValue = Vector3.Distance(firePos, mainFirePoint.position) / shootDist;
    }

    yield return new WaitForSeconds(0.5f *waitExplosionValue);

    ShowExplosion(firePos);


    // Damage is applied only after the delay, to the object the ray hit at the moment of firing.
    if (target != null) TakeDamage(target);
  }

  /// <summary>
  /// Tries the low fire point, then the main one, then each entry of firePoints in order, and
  /// returns at the first hit. A hit gives the target's x and z at the main fire point's height; a
  /// miss gives a point shootDist ahead of the main fire point with a null target.
  /// </summary>
  private Vector3 Fire(out GameObject target)
  {
    target = null;
    RaycastHit hit;
    

    // The rays run along world forward, not along this object's facing.
    Ray ray = new Ray(lowFirePoint.position, Vector3.forward);

    if (Physics.Raycast(ray, out hit, shootDist * 10.0f, Constants.COLLISION_LAYER_MASK))
    {
      target = hit.collider.gameObject;
      return new Vector3(target.transform.position.x, mainFirePoint.position.y, target.transform.position.z);
    }

    ray = new Ray(mainFirePoint.position, Vector3.forward);
    if (Physics.Raycast(ray, out hit, shootDist * 10.0f, Constants.COLLISION_LAYER_MASK))
    {
      target = hit.collider.gameObject;
      return new Vector3(target.transform.position.x, mainFirePoint.position.y, target.transform.position.z);
    }

    foreach (Transform shootPos in firePoints)
    {
      ray = new Ray(shootPos.position, Vector3.forward);
      if (Physics.Raycast(ray, out hit, shootDist * 10.0f, Constants.COLLISION_LAYER_MASK))
      {
        target = hit.collider.gameObject;
        return new Vector3(target.transform.position.x, mainFirePoint.position.y, target.transform.position.z);
      }
    }

    return mainFirePoint.position + Vector3.forward * shootDist;
  }

  private void ShowExplosion(Vector3 pos)
  {
    explosionGO.transform.position = pos;

    foreach (ParticleSystem particle in shootExplosionPS)
    {
      // Stopping first makes a system that is still playing restart from its beginning.
      if (particle.isPlaying) particle.Stop();
      particle.Play();
    }
    tankExplosionSource.Play();
  }

  private void TakeDamage(GameObject obj)
  {
    // An object carrying both a TrafficCar and a TrafficObstacle takes damage on both; an object
    // with neither is unaffected.
    if (obj.GetComponent<TrafficCar>())
    {
      obj.GetComponent<TrafficCar>().currentHealthPoint -= damage;
    }

    if (obj.GetComponent<TrafficObstacle>())
    {
      obj.GetComponent<TrafficObstacle>().currentHealthPoint -= damage;
    }


  }

  private IEnumerator CameraShaker()
  {
    Camera cam = Camera.main;
    Vector3 origPos = cam.transform.localPosition;
    // shake is a 0.1 s budget reduced by Time.deltaTime rather than by the random wait, so the
    // number of jolts depends on frame time: about six at 60 frames per second.
    float shake = 0.1f;

    while (shake > 0f)
    {
      yield return new WaitForSeconds(Random.Range(0.01f, 0.1f));
      // Each offset is added to the current position, so the offsets accumulate until the original
      // local position is restored at the end.
      cam.transform.localPosition = new Vector3(cam.transform.localPosition.x + Random.Range(-1.0f * shakeAmount, shakeAmount),
      cam.transform.localPosition.y + Random.Range(-1.0f * shakeAmount, shakeAmount),
      cam.transform.localPosition.z + Random.Range(-1.0f * shakeAmount, shakeAmount));

      shake -= Time.deltaTime;
    }

    cam.transform.localPosition = origPos;
  }

  private void ParticlesMotion(Transform obj)
  {
    Vector3 _translationDirection = Vector3.zero;
    float _currentTilesMoveSpeed = GameDataContainer.instance.tilesMoveSpeed;
    float _currentTilesRatio = GameDataContainer.instance.tilesRatio;

    // Moves the explosion toward negative local z at tilesMoveSpeed times tilesRatio per second,
    // because Translate defaults to self space.
    _translationDirection.z = (_currentTilesMoveSpeed) * (_currentTilesRatio) * Time.deltaTime * (- 1);

    obj.Translate(_translationDirection);
  }
}
