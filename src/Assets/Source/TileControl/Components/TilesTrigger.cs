/*
 * Detects when the player's car has reached a tile and raises the static onTriggerEnter event with
 * that tile; TilesMaster uses the event to recycle it. Detection runs one of two ways, chosen from
 * game preferences in Start. One is a trigger collider that reacts to the player vehicle tag; the
 * other is a per-frame comparison of z positions. The tile reported is the BaseTile found on
 * rootGameObject.
 */
using Assets.Source.TileControl.Base;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Game.Race;
using Assets.Source.DataControl.GamePreferences;
using UnityEngine;

namespace Assets.Source.TileControl.Components {
    [RequireComponent(typeof(BoxCollider))]
    public class TilesTrigger : CustomMono {
        public static event onTrigger onTriggerEnter;

        public GameObject rootGameObject;
        private BaseTile tile;

        public Vector3 _playerPosition;
        public Vector3 _tilePosition;
        public Vector3 _tempPosition = Vector3.zero;

        public BasePlayerCar _playerCarRef;

        public bool _wasTriggered;
        public bool _isEqual;

        public bool UseCollider;

        public void Awake() {
            initializeCustomMono();
        }

        public void Start() {
            initializeTile();
        }

        public void Update() {
            // Start runs before the first Update, so the mode is already loaded from preferences
            // by the time this is read.
            if(!UseCollider)
            monitorPosition();
        }

        public void OnTriggerEnter(Collider vehicleCollider) {
            if (UseCollider)
                reactOnVehicle(vehicleCollider);
        }

        private void monitorPosition() {
            _playerPosition = _playerCarRef.cTransform.position;
            _tilePosition = cTransform.position;

            // True once the car's z exceeds this trigger's z by more than 0.0001. The report fires
            // on every frame this stays true, not just once.
            _isEqual = (_playerPosition.z - _tilePosition.z) > 0.0001f;

            if(_isEqual)
                reportToMaster(tile);
        }

        public void resetTileTrigger() {
            _wasTriggered = false;
        }

        private void initializeTile() {
            if (rootGameObject == null)
                Debug.LogError("Root Game Object is null");

            // rootGameObject must carry a BaseTile; otherwise GetComponent returns null and events
            // carry null.
            tile = rootGameObject.GetComponent<BaseTile>();

            // Forced to trigger so the car passes through and OnTriggerEnter fires instead of a
            // physical collision.
            cBoxCollider.isTrigger = true;

            // Requires RaceMaster to have its player car reference set before this Start runs,
            // because position mode reads it every frame.
            _playerCarRef = RaceMaster.instance.playerCarReference;

            UseCollider = GamePrefsContainer.instance.useCollisionToTriggerTileSpawn;
        }

        private void reactOnVehicle(Collider vehicleCollider) {
            if (vehicleCollider.gameObject.tag == "PlayerVehicleTag")
                reportToMaster(tile);
        }

        private void reportToMaster(BaseTile tile) {
            if (onTriggerEnter != null)
                onTriggerEnter(tile);
            else
                Debug.LogWarning("No listeners found for event 'onTriggerEnter'");
        }

        private void disableAndRelocate() {
            if (rootGameObject.activeSelf)
                rootGameObject.SetActive(false);
        }
    }
}
