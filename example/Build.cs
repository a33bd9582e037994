/*
 * Creates plain and UI GameObjects with the parents, local positions, components, box colliders,
 * tags, layers and field values that the scene and asset builders need. Each helper returns what
 * it built, so calls can be nested inside one another.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Small helpers for making objects, as a scene or prefab holds them.</summary>
    public static class Build
    {
        /// <summary>
        /// The parent is set with worldPositionStays false and the position is set as local. With a
        /// null parent the object is a scene root, so x, y and z become world coordinates.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static T Obj<T>(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component =>
            Obj(name, parent, x, y, z).AddComponent<T>();

        /// <summary>
        /// The RectTransform is added at creation so the object can sit under a UI canvas. Passing
        /// active as false builds it hidden.
        /// </summary>
        public static GameObject Ui(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Ui<T>(string name, Transform parent) where T : Component => Ui(name, parent).AddComponent<T>();

        public static Text Label(string name, Transform parent, string text = "0")
        {
            var label = Ui<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>
        /// An Image is added before the Button on the same object. The click listener is added only
        /// when one is given.
        /// </summary>
        public static Button Btn(string name, Transform parent, UnityAction click = null)
        {
            var go = Ui(name, parent);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            if (click != null) button.onClick.AddListener(click);
            return button;
        }

        /// <summary>
        /// Uses the BoxCollider that GetComponent returns if there is one, otherwise adds a new
        /// one, then overwrites its centre, size and trigger flag.
        /// </summary>
        public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            var box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        public static GameObject Tagged(GameObject go, string tag, int layer)
        {
            go.tag = tag;
            go.layer = layer;
            return go;
        }

        /// <summary>Sets a serialized private field, as the inspector does.</summary>
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .SetValue(target, value);
    }
}
