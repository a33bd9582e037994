/*
 * Common base for road tiles. It holds the point where the next tile attaches and an edge point,
 * and lets TilesMotor move a tile by translation. A static event lets listeners receive each
 * tile's edge point. Subclasses call initializeConnectionPoint and sendReference from their own
 * initializeTile.
 */
using Assets.Source.TileControl.Components;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.TileControl.Base {
    public abstract class BaseTile : CustomMono, ITile {
        public Transform tileConnectionPoint;
        public Transform edgePoint;

        /// <summary>
        /// Static, so one subscriber list is shared by every tile instance.
        /// </summary>
        public static event onTile onTileEdgeRef;
        protected abstract void initializeTile();

        protected void initializeConnectionPoint() {
            if (tileConnectionPoint == null)
                Debug.LogError("Tile Connection Point is null");
        }

        public Transform getTileConnectionPoint() {
            return tileConnectionPoint;
        }

        public void destroyTile() {
            Destroy(gameObject);
        }
        public void moveTile(Vector3 direction) {
            // Translate moves in the tile's local space by default, so a rotated tile would move
            // along its own axes.
            cTransform.Translate(direction);
        }

        protected void sendReference(Transform point) {
            if(onTileEdgeRef != null)
            onTileEdgeRef(point);
            else
                Debug.Log("No listeners found for event 'onTileEdgeRef'");
        }
    }
}
