/*
 * Creates road tiles and repositions them as they are recycled. spawnFirstTiles lays out the
 * starting tiles, each instantiated under the tiles parent and added to TilesMaster.tiles.
 * relocateTileToTopStack snaps a reported tile onto the connection point of the tile before it in
 * that list, wrapping from the first entry to the last, and reactivates the tile and its coin
 * children. initializeTilesModule must run before any spawn so that the parent transform is known.
 */
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.Master;
using UnityEngine;

namespace Assets.Source.TileControl.System {
    public class TilesSpawner : ITilesModule {
        private TilesMaster _tilesMaster;

        public TilesMaster tilesMaster { get { return _tilesMaster; } set { _tilesMaster = value; } }

        GameObject tilePrefab;

        Transform tilesParent;

        Vector3 topStackTileSpawnPos;

        public void initializeTilesModule(TilesMaster master) {
            tilesMaster = master;
            tilesParent = tilesMaster.getTilesParent();
        }

        public void updateTilesModule() {

        }

        public void spawnFirstTiles(byte amount) {
            for (byte i = 0; i < amount; i++) {
                tilePrefab = GameDataContainer.instance.getTile().gameObject;

                BaseTile tileRef = tilePrefab.GetComponent<BaseTile>();

                // Read from the prefab, not from an instance, so this is the connection point's
                // position in the prefab asset.
                Vector3 tilePanelSpawnPos = tileRef.getTileConnectionPoint().position;

                // Tile i goes at i times that position. With the prefab's point at (0, 0, 50),
                // tiles sit at z 0, 50, 100 and so on.
                Vector3 spawnPos = tilePanelSpawnPos * i;

                spawnTile(tilePrefab, spawnPos, "Tile_" + i);
            }
        }

        public void spawnAdditionalTile() {
            tilePrefab = GameDataContainer.instance.getTile().gameObject;

            // The last tile in the list is the anchor, so the list must be non-empty when this
            // runs.
            byte refTileIndex = (byte)(tilesMaster.tiles.Count - 1);
            Vector3 tilePanelSpawnPos = tilesMaster.tiles[refTileIndex].getTileConnectionPoint().position;

            spawnTile(tilePrefab, tilePanelSpawnPos, "Tile_" + refTileIndex);
        }

        public void removeTileFromList(BaseTile tile) {
            if (tilesMaster.tiles.Contains(tile))
                tilesMaster.tiles.RemoveAt(tilesMaster.tiles.IndexOf(tile));
        }

        public void relocateTileToTopStack(BaseTile tile) {
            int currentIndex = tilesMaster.tiles.IndexOf(tile);

            // The tile before this one in list order is the anchor, and the first tile wraps to
            // the last. With 4 tiles, recycling index 0 uses index 3 and recycling index 2 uses
            // index 1. The tile must be in the list, since IndexOf returns -1 otherwise.
            int index = currentIndex == 0 ? tilesMaster.tiles.Count - 1 : currentIndex - 1;

            topStackTileSpawnPos = tilesMaster.tiles[index].getTileConnectionPoint().position;

            tile.transform.position = topStackTileSpawnPos;

            // The tile itself is switched back on if it had been disabled.
            if (!tile.gameObject.activeSelf)
                tile.gameObject.SetActive(true);

            // So do the coins that CoinsMaster hid when the car touched them.
            foreach (Transform child in tile.GetComponentsInChildren<Transform>(true))
                if (child.tag == Constants.TAG_COIN)
                    child.gameObject.SetActive(true);
        }

        private void addTileToList(BaseTile tile) {
            // Duplicates are skipped, so a tile appears in the list at most once.
            if (!_tilesMaster.tiles.Contains(tile))
                _tilesMaster.tiles.Add(tile);
        }

        private void spawnTile(GameObject tilePrefab, Vector3 position, string name) {
            GameObject go = Object.Instantiate(tilePrefab, position, Quaternion.identity);
            go.name = name;
            // Assigning parent this way keeps the world position given to Instantiate.
            go.transform.parent = tilesParent;

            // The prefab must carry a BaseTile for a usable entry to be added.
            addTileToList(go.GetComponent<BaseTile>());
        }

        private void preventTileFromLeaving() {
            BaseTile tile = tilesMaster.tiles[0];
            Transform connectionPoint = tile.getTileConnectionPoint();
            Vector3 connectionPointPosition = connectionPoint.position;

            float connectionPointZLocation = connectionPoint.localPosition.z;

            float positionMagnitude = connectionPointPosition.magnitude;

            if (positionMagnitude > connectionPointZLocation)
                relocateTileToTopStack(tile);
        }
    }
}
