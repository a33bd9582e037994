/*
 * Moves a traffic obstacle toward negative z each frame at the game's tile speed times the tile
 * ratio, and handles its collisions and destruction. Touching the player records the speed for
 * game over and raises the static onAccident event. Touching another traffic car, or finishing the
 * explosion coroutine, hands the object back to TrafficMaster. When health reaches zero, it is
 * refilled and the explosion sequence runs.
 */
using System.Collections;
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Race;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using UnityEngine;

/// <summary>
///     A class containing traffic obstacle variables and methods
/// </summary>
public class TrafficObstacle : CustomMono
{
    public delegate void onTrafficObstacle();

    [Header("Explosion")] public GameObject explosionGO;
    public Transform[] explosionParts;
    public GameObject partsParent;
    public GameObject bodyObject;

    [Header("Health")] public float healthPoint = 100f;
    public float currentHealthPoint = 100f;

    // Explosion
    private bool useExplosionParts = true;
    public float explosionRadius = 8f;

    private Vector3 motionDirection = Vector3.zero;

    private BasePlayerCar playerCarReference;
    private float _speed;
    private float _tileRatio;

    public static event onTrafficObstacle onAccident;

    private void Update()
    {
        // ExplodeObs refills health before starting the coroutine, so the explosion starts once
        // and not on every frame.
        if (currentHealthPoint <= 0f) ExplodeObs();

        _speed = GameDataContainer.instance.tilesMoveSpeed;
        _tileRatio = GameDataContainer.instance.tilesRatio;

        // Speed and ratio are reread every frame, so the obstacle keeps pace with the tiles. For
        // example, speed 10 and ratio 2 at 60 fps moves about 0.33 units per frame.
        motionDirection.z = _speed * _tileRatio * Time.deltaTime * -1;
        transform.Translate(motionDirection);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerVehicleTag")
        {
            // This uses the values cached by the most recent Update.
            RaceMaster.instance.gameoverSpeed = _speed * _tileRatio;
            sendAccident();
        }

        if (other.tag == "TrafficCarTag")
            TrafficMaster.instance.resetCar(this.gameObject);
    }

    public void ExplodeObs()
    {
        currentHealthPoint = healthPoint;
        StartCoroutine("ExplodeObstacle");
    }

    private void sendAccident()
    {
        if (onAccident != null)
        {
            onAccident();
        }
        else
        {
            // With no subscribers, the accident is only logged.
            Debug.LogWarning("No listeners found for event 'onAccident'");
        }
    }

    private void OnEnable()
    {
        explosionGO.SetActive(false);
        bodyObject.SetActive(true);
        playerCarReference = RaceMaster.instance.playerCarReference;
    }

    /// <summary>
    ///     Explodes the obstacle
    /// </summary>
    private IEnumerator ExplodeObstacle()
    {
        Vector3 partsStartPos = Vector3.zero;
        // The first part's world position is saved so every part can return there after the burst.
        // With no parts, the position stays at zero.
        if (explosionParts.Length > 0 && useExplosionParts) partsStartPos = explosionParts[0].position;
        bodyObject.SetActive(false);

        explosionGO.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        partsParent.SetActive(true);
        // Parts scatter to random local points within explosionRadius, stay visible for 0.02
        // seconds, and are then hidden.
        foreach (var part in explosionParts) part.localPosition = Random.insideUnitSphere * explosionRadius;

        yield return new WaitForSeconds(0.02f);
        partsParent.SetActive(false);

        foreach (var part in explosionParts) part.position = partsStartPos;

        // Handed back to TrafficMaster, which deactivates it at a spawn point, so it can be
        // enabled again there rather than where it exploded.
        TrafficMaster.instance.resetCar(gameObject);
    }
}
