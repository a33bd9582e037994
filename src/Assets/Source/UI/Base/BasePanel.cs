/*
 * Base for UI panels. It carries a type tag and hidden references to the panel and slot-button
 * objects, plus empty virtual hooks that subclasses override as needed.
 */
using UnityEngine;

namespace Assets.Source.UI.Base {
    public class BasePanel : MonoBehaviour {
        public PANEL_TYPE panelType;

        [HideInInspector]
        public GameObject panel;

        [HideInInspector]
        public GameObject slotButton;

        public enum PANEL_TYPE {
            PAINT,
            WHEELS,
            UPGRADES,
            MISC
        }

        public virtual void initializePanel() { }

        public virtual void spawnSlotButtons() { }

        public virtual void reportActive(object val) { }
    }
}
