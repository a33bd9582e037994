/*
 * Wraps Unity's global time scale, accepting only values from 0 to 1 and ignoring any others.
 */
using UnityEngine;

namespace Assets.Source.Timing {
    public class TimeMaster : MonoBehaviour {
        public float TimeFlow {
            get { return Time.timeScale; }
            set { if (value >= 0 && value <= 1) Time.timeScale = value; }
        }

        public void slowDownGradually() {

        }
    }
}
