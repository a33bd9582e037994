/*
 * Keeps this object behind and above a target, easing its yaw and height toward the target's each
 * frame and then turning to look at the target.
 */
using UnityEngine;

namespace Assets.Source.Native {
    public class SmoothFollow : MonoBehaviour {
        [SerializeField]
        private Transform target;

        [SerializeField]
        private float rotationDamping;

        [SerializeField]
        private float heightDamping;

        [SerializeField]
        private float distance = 10.0f;

        [SerializeField]
        private float height = 5.0f;

        void Start() {

        }

        /// <summary>
        /// Runs in LateUpdate, so the target's movement for this frame is already applied before
        /// the follower is placed.
        /// </summary>
        void LateUpdate() {
            if (!target)
                return;

            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damping times deltaTime is the fraction of the remaining gap closed per frame;
            // damping 3 at 60 fps closes 5% of the yaw gap each frame. LerpAngle takes the short
            // way round, so going from 350° to 10° passes through 0°.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Position is rebuilt from scratch each frame: start at the target, step back by
            // distance along the eased yaw, then replace only the height with the eased value.
            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            transform.LookAt(target);
        }
    }
}
