using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Containers
{
    /// <summary>
    /// Holds the scene's parents for pooled objects, so the hierarchy stays tidy; TrafficMaster
    /// parents its traffic cars and obstacles to trafficContainer.
    /// </summary>
    public class ContainerMaster : MonoBehaviour, ISingleton
    {
        public static ContainerMaster instance;

        /// <summary>
        /// Parent of the traffic pools.
        /// </summary>
        public Transform trafficContainer;

        public void Awake()
        {
            singleton();
        }

        // Made the class singleton
        public void singleton()
        {
            if (instance != null)
            {
                DestroyImmediate(gameObject); // If there is an existing container master, kill the new instance.
                return;
            }

            instance = this;
        }
    }
}
