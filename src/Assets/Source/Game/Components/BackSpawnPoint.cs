/*
 * Spawn point that picks its direction from the game type at Start: forward for ONE_WAY and back
 * for TWO_WAYS. Any other type keeps the serialized direction.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Components.Base;

namespace Assets.Source.Game.Components
{
    public class BackSpawnPoint : BaseSpawnPoint
    {
        public void Awake()
        {
            initializeCustomMono();
            childObject = this;
        }

        public void Start()
        {
            // GameDataContainer.instance must already be set when Start runs.
            if (GameDataContainer.instance.GameType == GameDataContainer.GAME_TYPE.ONE_WAY)
            {
                direction = DIRECTION.FORWARD;
            }
            if (GameDataContainer.instance.GameType == GameDataContainer.GAME_TYPE.TWO_WAYS)
            {
                direction = DIRECTION.BACK;
            }
        }
    }
}
