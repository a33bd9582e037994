/*
 * Spawn point whose direction is set to forward at Start in both ONE_WAY and TWO_WAYS games. Other
 * game types keep the serialized direction.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Components.Base;

namespace Assets.Source.Game.Components
{
    public class ForwardSpawnPoint : BaseSpawnPoint
    {
        public void Awake()
        {
            initializeCustomMono();
            childObject = this;
        }

        public void Start()
        {
            if (GameDataContainer.instance.GameType == GameDataContainer.GAME_TYPE.ONE_WAY 
                || GameDataContainer.instance.GameType == GameDataContainer.GAME_TYPE.TWO_WAYS)
            {
                direction = DIRECTION.FORWARD;
            }
        }
    }
}
