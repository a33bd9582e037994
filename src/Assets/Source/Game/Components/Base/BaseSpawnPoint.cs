/*
 * Base for spawn points, holding a direction and a childObject reference that the shown subclasses
 * set to themselves in Awake.
 */
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Game.Components.Base
{
    public class BaseSpawnPoint : CustomMono
    {
        public enum DIRECTION
        {
            FORWARD,
            BACK
        };

        public DIRECTION direction;
        public BaseSpawnPoint childObject;
    }
}
