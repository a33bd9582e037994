/*
 * Scrolls every live tile toward negative z each frame by a distance scaled from game data.
 * TilesMaster calls updateTilesModule from its Update.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.Master;
using UnityEngine;

namespace Assets.Source.TileControl.System {
    public class TilesMotor : ITilesModule {
        private TilesMaster _tilesMaster;

        public TilesMaster tilesMaster { get { return _tilesMaster; } set { _tilesMaster = value; } }

        Vector3 motionDirection = Vector3.zero;

        float _time;
        float _speed;

        public void initializeTilesModule(TilesMaster master) {
            tilesMaster = master;
        }

        public void updateTilesModule() {
            moveTiles();
        }

        private void moveTiles() {
            _time = Time.deltaTime;
            // Distance per frame is speed times ratio times deltaTime. For example, speed 20 and
            // ratio 1 at 60 fps move each tile about 0.33 units.
            _speed = GameDataContainer.instance.tilesMoveSpeed * GameDataContainer.instance.tilesRatio;

            // Negated so tiles travel toward -z. Only z is ever set, so x and y of the step stay
            // 0.
            motionDirection.z = (_speed * _time) * -1;

            foreach (BaseTile tile in tilesMaster.tiles) {
                tile.moveTile(motionDirection);
            }
        }
    }
}
