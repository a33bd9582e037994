using Assets.Source.DataControl.Components;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    public class SpawnZone : CustomMono
    {
        #region Entities

        [SerializeField] private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            private set { _isBusy = value; }
        }
        #endregion

        #region MonoBehaviour methods
        public void Awake()
        {
            initializeCustomMono();
        }

        public void Start()
        {
            // The spawn zone layer is forced, presumably so zones don't hit each other's traffic-layer
            // checks.
            cGameObject.layer = Constants.LAYER_SPAWN_ZONE_NUM;
        }

        public void Update()
        {
            // Busy when anything on the traffic layer is within radius 10, checked every frame.
            IsBusy = Physics.CheckSphere(cTransform.position, Constants.OVERLAP_SPHERE_RADIUS_10, Constants.LAYER_TRAFFIC_MASK);
        }

        public void OnDrawGizmos()
        {
            if (cTransform != null)
            {
                Gizmos.color = IsBusy ? Color.red : Color.green;
                
                // Radius matches the CheckSphere radius, so the gizmo shows the real test area.
                Gizmos.DrawWireSphere(cTransform.position, Constants.OVERLAP_SPHERE_RADIUS_10);
            }
        }
        #endregion
    }
}
