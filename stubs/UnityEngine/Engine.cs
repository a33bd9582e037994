// Stand-in for the Unity player loop and its services (UnityEngine: Time, Debug, Application,
// PlayerPrefs, Input, QualitySettings, Profiler, JsonUtility; UnityEngine.SceneManagement). Engine
// itself is the host's API, not Unity's: it registers scene builders, runs frames and quits. It
// draws nothing. Messages go out in Unity's order: Awake and OnEnable when an object becomes active
// (after a scene builder or Instantiate has finished), Start before the first Update, then per
// frame: triggers, Start, Update, coroutines, LateUpdate, end-of-frame destroys, a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>The host's side of the engine stand-in.</summary>
    public static class Engine
    {
        internal sealed class SceneData
        {
            public string name;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static SceneData activeScene = new SceneData { name = "" };
        static readonly SceneData dontDestroyScene = new SceneData { name = "DontDestroyOnLoad" };
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static string pendingOperationScene;
        static AsyncOperation pendingOperation;
        static int deferDepth;

        internal static double time;

        /// <summary>Real seconds of one frame.</summary>
        public static float frameTime = 1f / 60f;

        /// <summary>Where Application.persistentDataPath points (PlayerPrefs and the game's files).</summary>
        public static string persistentDataPath = Path.GetFullPath("PersistentData");

        /// <summary>The device's tilt, read by Input.acceleration.</summary>
        public static Vector3 acceleration;

        /// <summary>Where Debug output goes; null keeps it quiet.</summary>
        public static TextWriter logOutput = Console.Out;

        /// <summary>While set, new objects are assets (prefabs): outside every scene, they get no messages.</summary>
        public static bool makingAssets;

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Loads a scene at once (the start of the game).</summary>
        public static void LoadScene(string name) => loadNow(name);

        public static void Step()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            // No FixedUpdate message is ever sent: triggers are processed once per frame, not on
            // Unity's fixed timestep.
            Physics.processTriggers();
            for (int pass = 0; pass < 20; pass++)
            {
                var pending = behaviours.Where(b => !b.started && b.enabledState && live(b)).ToList();
                if (pending.Count == 0) break;
                foreach (var b in pending)
                {
                    if (b.started || !b.enabledState || !live(b)) continue;
                    b.started = true;
                    send(b, "Start");
                }
            }
            foreach (var b in behaviours.ToList()) if (b.started && b.enabledState && live(b)) send(b, "Update");
            runCoroutines();
            foreach (var b in behaviours.ToList()) if (b.started && b.enabledState && live(b)) send(b, "LateUpdate");
            destroyPending();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                loadNow(name);
            }
            else if (pendingOperation != null && pendingOperation.allowSceneActivation)
            {
                var operation = pendingOperation;
                pendingOperation = null;
                loadNow(pendingOperationScene);
                operation.isDone = true;
            }
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        /// <summary>Runs frames for that much real time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Quitting: every object is disabled and destroyed, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            // No OnApplicationQuit message goes out before the teardown, unlike quitting a Unity
            // player.
            destroyAll();
            PlayerPrefs.Save();
        }

        /// <summary>Tears the world down (with messages, without saving) and starts a new one.</summary>
        public static void Reset()
        {
            destroyAll();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            pendingScene = null;
            pendingOperation = null;
            activeScene = new SceneData { name = "" };
            time = 0;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            acceleration = Vector3.zero;
            makingAssets = false;
            PlayerPrefs.forget();
            Physics.forget();
        }

        static void destroyAll()
        {
            foreach (var root in activeScene.roots.Concat(dontDestroyScene.roots).ToList()) destroyNow(root);
            destroyPending();
        }

        #region Scenes
        internal static void requestScene(string name) { pendingScene = name; }

        internal static AsyncOperation requestSceneAsync(string name)
        {
            pendingOperation = new AsyncOperation();
            pendingOperationScene = name;
            return pendingOperation;
        }

        static void loadNow(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (var root in activeScene.roots.ToList()) destroyNow(root);
            destroyPending();
            activeScene = new SceneData { name = name };
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            foreach (var root in activeScene.roots.ToList()) refreshTree(root);
        }

        internal static void addRoot(GameObject go)
        {
            go.sceneData = makingAssets ? null : activeScene;
            go.sceneData?.roots.Add(go);
        }

        internal static void addRoot(GameObject go, SceneData scene)
        {
            if (scene != null && !scene.roots.Contains(go)) scene.roots.Add(go);
        }

        internal static void removeRoot(GameObject go) => go.sceneData?.roots.Remove(go);

        internal static void moveToScene(GameObject go, SceneData scene)
        {
            go.sceneData = scene;
            foreach (Transform child in go.transform.children) moveToScene(child.gameObject, scene);
        }

        internal static void dontDestroyOnLoad(Object target)
        {
            // Here a child's whole root object is kept. Unity's DontDestroyOnLoad only works on
            // root GameObjects and only logs a warning for a child.
            GameObject go = gameObjectOf(target).transform.root.gameObject;
            if (go.sceneData == null || go.sceneData == dontDestroyScene) return;
            removeRoot(go);
            moveToScene(go, dontDestroyScene);
            dontDestroyScene.roots.Add(go);
        }

        internal static string activeSceneName => activeScene.name;

        /// <summary>Every active object of the loaded scenes, parents before children.</summary>
        internal static IEnumerable<GameObject> activeObjects()
        {
            foreach (var root in activeScene.roots.Concat(dontDestroyScene.roots).ToList())
                foreach (var go in walk(root)) yield return go;
        }

        static IEnumerable<GameObject> walk(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (var g in walk(child.gameObject)) yield return g;
        }
        #endregion

        #region Messages
        static bool live(Component c) => !c.destroyed && c.gameObject.sceneData != null && !c.gameObject.destroyed;

        internal static void register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Collider col) colliders.Add(col);
        }

        /// <summary>Brings a script's Awake/OnEnable/OnDisable in line with its object's state.</summary>
        internal static void refresh(Component c)
        {
            if (deferDepth > 0 || !(c is MonoBehaviour b) || !live(b)) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                send(b, "Awake");
                if (!live(b)) return;
                active = b.gameObject.activeInHierarchy;
            }
            bool shouldEnable = active && b.enabled;
            if (shouldEnable && !b.enabledState)
            {
                b.enabledState = true;
                send(b, "OnEnable");
            }
            else if (!shouldEnable && b.enabledState)
            {
                b.enabledState = false;
                send(b, "OnDisable");
            }
            if (!b.gameObject.activeInHierarchy) stopCoroutines(b);
        }

        internal static void refreshTree(GameObject go)
        {
            if (deferDepth > 0 || go.sceneData == null) return;
            foreach (var c in go.components.ToList()) refresh(c);
            foreach (Transform child in go.transform.children.ToList()) refreshTree(child.gameObject);
        }

        internal static MethodInfo findMethod(Type type, string name, Type[] parameters)
        {
            var key = (type, name + parameters.Length);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                          BindingFlags.DeclaredOnly, null, parameters, null);
            methods[key] = found;
            return found;
        }

        internal static void send(MonoBehaviour b, string message, params object[] args)
        {
            Type[] parameters = args.Length == 0 ? Type.EmptyTypes : new[] { typeof(Collider) };
            MethodInfo method = findMethod(b.GetType(), message, parameters);
            if (method == null) return;
            try
            {
                if (method.Invoke(b, args) is IEnumerator routine) startCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
        #endregion

        #region Instantiate
        internal static GameObject gameObjectOf(Object o) =>
            o as GameObject ?? (o as Component)?.gameObject ?? throw new ArgumentException("Not a GameObject or Component: " + o);

        internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only GameObjects and components can be cloned here. Unity's Instantiate also copies
            // other Objects, such as materials and ScriptableObjects, which throw
            // ArgumentException here.
            GameObject source = gameObjectOf(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            deferDepth++;
            try
            {
                copy = cloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) copyFields(c, pair.Value, map, 0);
                copy.transform.localPosition = position ?? source.transform.position;
                copy.transform.localRotation = rotation ?? source.transform.rotation;
                copy.transform.localScale = source.transform.localScale;
                addRoot(copy);
                moveToScene(copy, copy.sceneData);
            }
            finally { deferDepth--; }
            refreshTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.setActiveRaw(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                register(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                copy.transform.adopt(cloneTree(child.gameObject, map).transform);
            return copy;
        }

        /// <summary>Copies the serialized fields: public ones and [SerializeField] private ones.</summary>
        static void copyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (serialized(f)) f.SetValue(target, copyValue(f.GetValue(source), map, depth + 1));
        }

        static bool serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && serializable(f.FieldType);

        static bool serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object copyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || depth > 10) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(copyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(copyValue(item, map, depth));
                return copy;
            }
            // A boxed struct is already a copy: its references are remapped in place.
            object target = t.IsValueType ? value : Activator.CreateInstance(t, true);
            copyFields(value, target, map, depth);
            return target;
        }
        #endregion

        #region Destroy
        internal static void destroyLater(Object o)
        {
            if (o != null && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        static void destroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in batch) destroyNow(o);
            }
        }

        internal static void destroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go) destroyGameObject(go);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && live(b))
                {
                    if (b.enabledState) { b.enabledState = false; send(b, "OnDisable"); }
                    if (b.awoken) send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void destroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            void gather(GameObject g) { all.Add(g); foreach (Transform child in g.transform.children) gather(child.gameObject); }
            gather(go);
            foreach (var b in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (b.enabledState && live(b)) { b.enabledState = false; send(b, "OnDisable"); }
            foreach (var b in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (b.awoken && live(b)) send(b, "OnDestroy");
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else removeRoot(go);
        }
        #endregion

        #region Coroutines
        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!live(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            advance(co);
            if (!co.finished) coroutines.Add(co);
            return co;
        }

        static void advance(Coroutine co)
        {
            while (!co.finished)
            {
                if (co.stack.Count == 0) { co.finished = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.finished = true;
                    return;
                }
                if (!moved) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = top.Current;
                co.startFrame = Time.frameCount;
                if (top.Current is WaitForSeconds wait) co.resumeTime = time + wait.seconds;
                return;
            }
        }

        static bool ready(Coroutine co)
        {
            if (Time.frameCount <= co.startFrame) return false;
            switch (co.waitingFor)
            {
                case WaitForSeconds wait: return wait.seconds <= 0f || time >= co.resumeTime - 1e-7;
                case AsyncOperation operation: return operation.isDone;
                case Coroutine other: return other.finished;
                default: return true;
            }
        }

        static void runCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.finished) continue;
                if (!live(co.owner) || !co.owner.gameObject.activeInHierarchy) co.finished = true;
                else if (ready(co)) advance(co);
            }
            coroutines.RemoveAll(c => c.finished);
        }

        internal static void stopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines) if (co.owner == owner) co.finished = true;
        }
        #endregion

        internal static void log(LogType type, string message)
        {
            Application.raiseLog(message, type);
            if (logOutput == null) return;
            string prefix = type == LogType.Log ? "" : type + ": ";
            logOutput.WriteLine(prefix + message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }

        static float scale = 1f;

        public static float timeScale
        {
            get => scale;
            set
            {
                if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative");
                scale = value;
            }
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.log(LogType.Log, message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.log(LogType.Warning, message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.log(LogType.Error, message?.ToString() ?? "Null");
        public static void LogException(Exception exception) => Engine.log(LogType.Exception, exception.ToString());
        /// <summary>
        /// Draws nothing; in Unity the ray shows in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Every Debug message, as Unity reports them.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The stack trace is always empty here, where Unity passes the message's stack trace.
        /// </summary>
        internal static void raiseLog(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);

        public static bool isPlaying => true;
        public static string persistentDataPath => Engine.persistentDataPath;
        /// <summary>
        /// Only stored: every frame lasts Engine.frameTime whatever this says.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName => Engine.activeSceneName;

        /// <summary>
        /// Only logs the address; Unity opens it in the device's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public static class Input
    {
        public static Vector3 acceleration => Engine.acceleration;
    }

    public static class QualitySettings
    {
        static int level;

        /// <summary>
        /// Only stored; nothing is drawn, so it has no effect.
        /// </summary>
        public static int vSyncCount { get; set; }
        public static int GetQualityLevel() => level;

        /// <summary>
        /// applyExpensiveChanges is ignored and the index is kept as given, with nothing else
        /// changed.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
            Debug.Log("QualitySettings: level " + index);
        }
    }

    public static class Profiler
    {
        public static int maxNumberOfSamplesPerFrame { get; set; }
    }

    /// <summary>Kept in PlayerPrefs.json in Application.persistentDataPath; written by Save and on quit.</summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            /// <summary>
            /// Only int values are kept, while Unity's PlayerPrefs also holds floats and strings.
            /// </summary>
            public Dictionary<string, int> ints = new Dictionary<string, int>();
        }

        static Store store;
        static string storePath;

        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> data
        {
            get
            {
                if (store == null || storePath != file)
                {
                    storePath = file;
                    store = File.Exists(file)
                        ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), JsonUtility.options)
                        : new Store();
                }
                return store.ints;
            }
        }

        internal static void forget() { store = null; }

        public static void SetInt(string key, int value) { data[key] = value; }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => data.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => data.ContainsKey(key);

        public static void Save()
        {
            if (store == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(store, JsonUtility.options));
        }
    }

    /// <summary>JSON of an object's public fields (properties are left out, as in Unity).</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Only public fields are written. Unlike Unity's JsonUtility, private [SerializeField]
        /// fields are left out, while dictionaries, which Unity skips, are written.
        /// </summary>
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object) return;
                        foreach (var p in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList())
                            info.Properties.Remove(p);
                    }
                }
            }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.requestScene(sceneName);

        /// <summary>Loads at the end of the first frame where allowSceneActivation is true; then isDone.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.requestSceneAsync(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeSceneName };
    }
}
