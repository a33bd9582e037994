/*
 * Tile type with no extra setup: Start checks the connection point and broadcasts the edge point
 * through BaseTile's static event.
 */
using Assets.Source.TileControl.Base;

namespace Assets.Source.TileControl.Tiles {
    public class SpecificTile : BaseTile {
        public void Awake() {
            initializeCustomMono();
        }

        public void Start() {
            initializeTile();
        }

        protected override void initializeTile() {
            initializeConnectionPoint();
            sendReference(edgePoint);
        }
    }
}
