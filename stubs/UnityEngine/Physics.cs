// Stand-in for Unity's physics (UnityEngine: Collider, BoxCollider, Rigidbody, Physics, RaycastHit).
// Plain boxes: an axis-aligned box at the transform's position plus center, size scaled by
// lossyScale, rotation ignored. Triggers: each frame, every overlapping pair of enabled colliders on
// active objects, at least one a trigger, gets OnTriggerEnter when the overlap starts and
// OnTriggerExit when it ends. Rigidbody only holds its fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        internal virtual void box(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        internal bool usable => !destroyed && enabled && gameObject.sceneData != null && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void box(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(center, scale);
            Vector3 half = Vector3.Scale(size, scale) * 0.5f;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            min = c - half;
            max = c + half;
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is set here, while Unity's RaycastHit also gives point, normal and
        /// distance.
        /// </summary>
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(key);
            else ignoredLayers.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static void forget()
        {
            ignoredLayers.Clear();
            touching.Clear();
        }

        static IEnumerable<Collider> usable(int layerMask) =>
            Engine.colliders.Where(c => c.usable && (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>The nearest box hit within the distance, triggers included, skipping boxes that contain the origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            foreach (var c in usable(layerMask))
            {
                c.box(out Vector3 min, out Vector3 max);
                if (inside(ray.origin, min, max)) continue;
                if (!slab(ray, min, max, out float distance) || distance > maxDistance || distance >= best) continue;
                best = distance;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            usable(layerMask).Any(c => sphere(c, position, radius));

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            usable(layerMask).Where(c => sphere(c, position, radius)).ToArray();

        static bool sphere(Collider c, Vector3 p, float radius)
        {
            c.box(out Vector3 min, out Vector3 max);
            Vector3 nearest = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return (nearest - p).sqrMagnitude <= radius * radius;
        }

        static bool inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        static bool slab(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < min[axis] || o > max[axis]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        static bool overlap(Collider a, Collider b)
        {
            a.box(out Vector3 amin, out Vector3 amax);
            b.box(out Vector3 bmin, out Vector3 bmax);
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        /// <summary>One frame of trigger contacts.</summary>
        internal static void processTriggers()
        {
            var list = Engine.colliders.Where(c => c.usable).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                {
                    Collider a = list[i], b = list[j];
                    // Pairs need no Rigidbody here, while Unity sends trigger messages only when
                    // at least one of the two colliders is attached to a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (overlap(a, b)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            var before = touching;
            touching = now;
            foreach (var pair in now.Where(p => !before.Contains(p)).ToList())
            {
                if (!pair.Item1.usable || !pair.Item2.usable) continue;
                message(pair.Item1, pair.Item2, "OnTriggerEnter");
                message(pair.Item2, pair.Item1, "OnTriggerEnter");
            }
            foreach (var pair in before.Where(p => !now.Contains(p)).ToList())
            {
                if (!pair.Item1.usable || !pair.Item2.usable) continue;
                message(pair.Item1, pair.Item2, "OnTriggerExit");
                message(pair.Item2, pair.Item1, "OnTriggerExit");
            }
        }

        static void message(Collider receiver, Collider other, string name)
        {
            foreach (var b in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && b.awoken && receiver.usable && other.usable) Engine.send(b, name, other);
        }
    }
}
