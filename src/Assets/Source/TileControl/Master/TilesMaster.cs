/*
 * Owns the list of live road tiles and drives the two tile modules. Awake checks the parent
 * transform. Start builds the spawner and motor and spawns the configured number of first tiles.
 * Update ticks both modules only while RaceMaster reports a game in progress. While enabled, it
 * listens to TilesTrigger.onTriggerEnter and hands each reported tile to the spawner, which places
 * it after its predecessor in the list.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Race;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.System;
using Assets.Source.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.TileControl.Master {
    public class TilesMaster : CustomMono, ITilesMaster, IMessaging {
        private TilesSpawner _tileSpawner;
        private TilesMotor _tileMotor;

        public TilesSpawner tilesSpawner { get { return _tileSpawner; } set { _tileSpawner = value; } }
        public TilesMotor tilesMotor { get { return _tileMotor; } set { _tileMotor = value; } }

        public Transform tilesParent;
        /// <summary>
        /// Live tiles in spawn order. The spawner uses this order to decide where a recycled tile
        /// goes, and the motor moves every entry.
        /// </summary>
        public List<BaseTile> tiles = new List<BaseTile>();
        public List<BaseTile> tilesObjects = new List<BaseTile>();

        ITilesModule[] modules;

        /// <summary>
        /// Subscribing in OnEnable and unsubscribing in OnDisable means the static event reaches
        /// this instance only while it is enabled.
        /// </summary>
        public void OnEnable() {
            subscribe();
        }

        public void OnDisable() {
            unsubscribe();
        }

        public void Awake() {
            initializeCustomMono();
            initializeElements();
        }

        public void Start() {
            // Modules must exist before createTiles, which calls into the spawner.
            createTileModules();
            createTiles();
        }

        public void Update() {

            if (RaceMaster.instance != null && RaceMaster.instance.IsGameOn)
                updateModules(modules);
        }

        private void updateModules(ITilesModule[] modules) {
            foreach (ITilesModule module in modules)
                module.updateTilesModule();
        }

        private void initializeElements() {
            if (tilesParent == null)
                Debug.LogError("Tiles Parent is null");
        }

        public void createTileModules() {
            tilesSpawner = new TilesSpawner();
            tilesMotor = new TilesMotor();

            tilesSpawner.initializeTilesModule(this);
            tilesMotor.initializeTilesModule(this);

            // Array order sets update order: spawner first, then motor.
            modules = new ITilesModule[2] { tilesSpawner, tilesMotor };
        }

        private void createTiles() {
            // A byte, so at most 255 tiles are spawned at start.
            byte amountOfTiles = GameDataContainer.instance.tilesAmountToSpawn;
            tilesSpawner.spawnFirstTiles(amountOfTiles);
        }

        private void recycleTiles(BaseTile tile) {
            tilesSpawner.relocateTileToTopStack(tile);
        }

        public Transform getTilesParent() {
            return tilesParent;
        }

        public void subscribe() {
            TilesTrigger.onTriggerEnter += recycleTiles;
        }

        public void unsubscribe() {
            TilesTrigger.onTriggerEnter -= recycleTiles;
        }
    }
}
