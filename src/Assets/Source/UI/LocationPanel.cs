/*
 * Lets UI buttons pick the world: each method stores world A or world B as GameDataContainer's
 * worldType for later game code to read.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.UI.Base;
using UnityEngine;

namespace Assets.Source.UI
{
    public class LocationPanel : BasePanel
    {
        public void chooseLocationWorldA ()
        {
            GameDataContainer.instance.worldType = GameDataContainer.WORLD_TYPE.WORLD_A;
        }

        public void chooseLocationWorldB ()
        {
            GameDataContainer.instance.worldType = GameDataContainer.WORLD_TYPE.WORLD_B;
        }
    }
}
