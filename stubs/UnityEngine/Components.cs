// Stand-in for Unity components that only hold state here, since nothing is drawn or heard
// (UnityEngine: AudioSource, AudioClip, ParticleSystem, Light, LensFlare, Camera, Renderer,
// MeshRenderer, Material, Sprite, Gizmos).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float maxDistance = 500f;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, whatever the clip or loop setting. In Unity it turns
        /// false once a clip that does not loop has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Likewise this stays playing until Stop, while a Unity system that does not loop stops by
        /// itself after its duration once its particles die.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Light : Behaviour { }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main =>
            Engine.activeObjects().Where(g => g.CompareTag("MainCamera"))
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
        }

        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public Material[] sharedMaterials = new Material[0];
        Material[] instances;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        /// <summary>This renderer's own copies of its materials, named "&lt;name&gt; (Instance)".</summary>
        public Material[] materials
        {
            get
            {
                if (instances == null)
                    instances = sharedMaterials.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
                return instances;
            }
        }

        public Material material => materials.FirstOrDefault();
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
