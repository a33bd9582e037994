using UnityEngine;

namespace Assets.Source.Utilities
{
    /// <summary>
    /// MonoBehaviour that caches its own transform, game object, box collider and rigidbody.
    /// Subclasses call initializeCustomMono in Awake, before they read any of the cached fields.
    /// </summary>
    public class CustomMono : MonoBehaviour
    {
        #region Cached components
        [HideInInspector]
        public Transform cTransform;

        [HideInInspector]
        public GameObject cGameObject;

        /// <summary>
        /// Null when the object has no BoxCollider.
        /// </summary>
        [HideInInspector]
        public BoxCollider cBoxCollider;

        /// <summary>
        /// Null when the object has no Rigidbody.
        /// </summary>
        [HideInInspector]
        public Rigidbody cRigidBody;
        #endregion

        #region Initialization
        /// <summary>
        /// Looks the components up once, so later frames use the cached references.
        /// </summary>
        public void initializeCustomMono()
        {
            cTransform = transform;
            cGameObject = gameObject;
            cBoxCollider = GetComponent<BoxCollider>();
            cRigidBody = GetComponent<Rigidbody>();
        }
        #endregion
    }
}
