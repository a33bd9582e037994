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
            // Layer 15 is forced, presumably so zones don't hit each other's layer-13 checks.
            cGameObject.layer = 15;
        }

        public void Update()
        {
            // Busy when anything on layer 13 (mask 8192 = 1 << 13) is within radius 10, checked
            // every frame.
            IsBusy = Physics.CheckSphere(cTransform.position, 10, 8192);
        }

        public void OnDrawGizmos()
        {
            if (cTransform != null)
            {
                Gizmos.color = IsBusy ? Color.red : Color.green;
                
                // Radius matches the CheckSphere radius, so the gizmo shows the real test area.
                Gizmos.DrawWireSphere(cTransform.position, 10);
            }
        }
        #endregion
    }
}
