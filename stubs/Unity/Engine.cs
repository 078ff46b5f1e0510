// Stands in for the Unity player loop: the host API (frames, scenes, prefabs, resources) and the lifecycle, coroutine, clone and destroy machinery.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in engine. The host builds prefabs and scenes through it and advances
    /// simulated frames; the scripts see only the ordinary engine API.
    /// </summary>
    public static class Engine
    {
        /// <summary>Simulated (unscaled) seconds per frame.</summary>
        public static float FrameTime { get; } = 1f / 30f;

        /// <summary>Folder read by Resources.Load for unregistered ScriptableObject (.json) and TextAsset (.txt) paths.</summary>
        public static string ResourcesFolder { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Live root objects: the active scene's, then the DontDestroyOnLoad ones.</summary>
        public static IEnumerable<GameObject> Roots =>
            roots.Where(r => !r.dontDestroy).Concat(roots.Where(r => r.dontDestroy)).ToList();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool definingPrefabs;
        internal static int deferDepth;
        internal static int frame;
        internal static double time, unscaledTime;
        internal static int activeScene = -1;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly List<(int index, AsyncOperation op, int frame)> sceneLoads = new List<(int, AsyncOperation, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> deferred = new List<MonoBehaviour>();

        #region Host API

        /// <summary>Destroys every object and forgets scenes, resources, time and pending work; reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            for (int round = 0; round < 3 && roots.Count > 0; round++)
                foreach (var root in roots.ToList())
                    DestroyNow(root);
            foreach (var left in roots.Concat(assets).ToList())
                MarkDestroyed(left);
            roots.Clear();
            assets.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            resources.Clear();
            loaded.Clear();
            sceneLoads.Clear();
            deferred.Clear();
            deferDepth = 0;
            definingPrefabs = false;
            frame = 0;
            time = unscaledTime = 0;
            Time.timeScale = 1;
            activeScene = -1;
            Application.targetFrameRate = -1;
            JsonUtility.ClearPlaceholders();
            PlayerPrefs.Reload();
        }

        /// <summary>Every GameObject created while <paramref name="build"/> runs is an asset (prefab).</summary>
        public static void DefinePrefabs(Action build)
        {
            bool was = definingPrefabs;
            definingPrefabs = true;
            try { build(); }
            finally { definingPrefabs = was; }
        }

        public static void RegisterResource(string path, Object asset) => resources[path] = asset;

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Synchronous load: destroys the scene objects (not DontDestroyOnLoad ones), builds the new scene, then runs its lifecycle.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (!scenes.TryGetValue(buildIndex, out var build))
                throw new ArgumentException("Scene " + buildIndex + " is not registered.");
            // Unity's SceneManager.LoadScene finishes in the next frame. This destroys the old
            // scene's roots, calling their OnDestroy, and builds the new scene before it returns.
            foreach (var root in roots.ToList())
                if (!root.dontDestroy)
                    DestroyNow(root);
            activeScene = buildIndex;
            BeginDefer();
            try { build(); }
            finally { EndDefer(); }
        }

        /// <summary>One frame: time, Start, Update, coroutines, async scene loads, then queued destroys.</summary>
        public static void Step()
        {
            frame++;
            // Each step advances by the fixed FrameTime, not by measured frame time as in Unity.
            // Scaled time follows Time.timeScale, and WaitForSeconds deadlines are set in it.
            unscaledTime += FrameTime;
            time += FrameTime * Time.timeScale;

            foreach (var b in behaviours.ToList())
                if (b.Running && !b.started)
                    RunStart(b);

            foreach (var b in behaviours.ToList())
            {
                if (!b.Running)
                    continue;
                if (!b.started)
                {
                    RunStart(b);
                    if (!b.Running)
                        continue;
                }
                Call(b, "Update");
            }

            foreach (var c in coroutines.ToList())
                if (c.Ready())
                    Advance(c);

            foreach (var load in sceneLoads.Where(l => l.frame < frame).ToList())
            {
                sceneLoads.Remove(load);
                LoadScene(load.index);
                load.op.isDone = true;
            }

            while (destroyQueue.Count > 0)
            {
                var queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in queue)
                    DestroyNow(o);
            }
        }

        /// <summary>Steps until that much unscaled simulated time has passed.</summary>
        public static void Run(float seconds)
        {
            double end = unscaledTime + seconds - 1e-6;
            while (unscaledTime < end)
                Step();
        }

        #endregion

        #region Lifecycle

        internal static void BeginDefer() => deferDepth++;

        /// <summary>Closing the outermost scope runs Awake/OnEnable for the behaviours made inside it, in creation order.</summary>
        internal static void EndDefer()
        {
            if (--deferDepth > 0)
                return;
            var list = deferred;
            deferred = new List<MonoBehaviour>();
            foreach (var b in list)
                b.pending = false;
            foreach (var b in list)
                b.Sync();
        }

        internal static void Register(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (deferDepth > 0)
            {
                b.pending = true;
                deferred.Add(b);
            }
        }

        static void RunStart(MonoBehaviour b)
        {
            b.started = true;
            if (Call(b, "Start") is IEnumerator routine && b.Running)
                StartCoroutine(b, routine, false);
        }

        /// <summary>Calls an engine message (any visibility, declared on the type or a base) and logs what it throws, as the engine does.</summary>
        internal static object Call(Object target, string message)
        {
            var type = target.GetType();
            if (!callbacks.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                callbacks[(type, message)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void LogException(Exception e) => Console.Error.WriteLine(e);

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, bool inner)
        {
            var c = new Coroutine(owner, routine, inner);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs a coroutine up to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; }
                if (c.done)
                    return;
                if (!more)
                {
                    Finish(c);
                    return;
                }
                var yielded = c.routine.Current;
                c.wait = yielded;
                c.resumeFrame = frame + 1;
                if (yielded is WaitForSeconds w)
                    c.until = time + w.seconds;
                else if (yielded is Coroutine || yielded is IEnumerator)
                {
                    var child = yielded as Coroutine ?? StartCoroutine(c.owner, (IEnumerator)yielded, true);
                    if (child.done)
                        continue;
                    c.child = child;
                    child.waiters.Add(c);
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            foreach (var w in c.waiters)
                if (!w.done && w.child == c)
                {
                    w.child = null;
                    Advance(w);
                }
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.done)
                return;
            c.done = true;
            coroutines.Remove(c);
            if (c.child != null && c.child.inner)
                Stop(c.child);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList())
                Stop(c);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) =>
            Stop(coroutines.FirstOrDefault(c => ReferenceEquals(c.owner, owner) && c.routine == routine));

        #endregion

        #region Destroy, scenes, resources

        internal static void QueueDestroy(Object o)
        {
            if (o is null || o.destroyed || destroyQueue.Contains(o))
                return;
            destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed)
                return;
            if (o is GameObject go)
            {
                if (go.isAsset)
                {
                    // A prefab asset is only marked destroyed, with no OnDisable or OnDestroy.
                    // Unity instead refuses Destroy on assets and logs an error.
                    MarkDestroyed(go);
                    return;
                }
                var all = go.SelfAndDescendants().ToList();
                foreach (var b in all.SelectMany(g => g.Behaviours()))
                    b.Disable();
                foreach (var b in all.SelectMany(g => g.Behaviours()))
                    if (b.awoken)
                        Call(b, "OnDestroy");
                foreach (var g in all)
                    foreach (var b in g.Behaviours())
                    {
                        StopCoroutines(b);
                        behaviours.Remove(b);
                    }
                go.transform.Detach();
                MarkDestroyed(go);
            }
            else if (o is Transform)
                Console.Error.WriteLine("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    b.Disable();
                    StopCoroutines(b);
                    if (b.awoken && !c.gameObject.isAsset)
                        Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
                o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var g in go.SelfAndDescendants().ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components)
                    c.destroyed = true;
            }
        }

        internal static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            if (!scenes.ContainsKey(buildIndex))
            {
                Console.Error.WriteLine("Scene with build index " + buildIndex + " couldn't be loaded: it is not registered.");
                return null;
            }
            var op = new AsyncOperation();
            sceneLoads.Add((buildIndex, op, frame));
            return op;
        }

        /// <summary>A registered asset, else a ScriptableObject (.json) or TextAsset (.txt) read from ResourcesFolder (kept once loaded).</summary>
        internal static Object LoadResource(string path, Type type)
        {
            if (resources.TryGetValue(path, out var asset) || loaded.TryGetValue(path, out asset))
            {
                if (type.IsInstanceOfType(asset))
                    return asset;
                return (asset as GameObject)?.components.FirstOrDefault(type.IsInstanceOfType);
            }
            string file = Path.Combine(ResourcesFolder, path);
            Object made = null;
            // A file is read only on first load. A ScriptableObject comes only from .json, and a
            // TextAsset only from .txt or .json, whereas Unity's Resources.Load also gives
            // TextAssets for .bytes, .csv, .xml and other text extensions.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json"))
                made = (Object)JsonUtility.FromJson(File.ReadAllText(file + ".json"), type);
            else if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var found = new[] { ".txt", ".json" }.Select(e => file + e).FirstOrDefault(File.Exists);
                if (found != null)
                    made = new TextAsset(File.ReadAllText(found));
            }
            if (made != null)
            {
                made.name = Path.GetFileName(path);
                loaded[path] = made;
            }
            return made;
        }

        /// <summary>The path an asset (or a component's GameObject) was registered or loaded under, else null.</summary>
        internal static string ResourcePathOf(Object asset)
        {
            var owner = (asset as Component)?.gameObject;
            return resources.Concat(loaded).FirstOrDefault(p => ReferenceEquals(p.Value, asset) || ReferenceEquals(p.Value, owner)).Key;
        }

        #endregion

        #region Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? ((Component)original).gameObject;
            bool asset = definingPrefabs;
            BeginDefer();
            try
            {
                var root = CloneTree(source, map, asset);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component)
                        FieldSerializer.CopyFields(pair.Key, pair.Value, map);
                root.name = source.name + "(Clone)";
                root.transform.Attach(parent);
                return (Object)map[original];
            }
            finally
            {
                EndDefer();
            }
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, bool asset)
        {
            var clone = new GameObject(source.name, asset, false);
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = (Component)FieldSerializer.Create(c.GetType());
                    clone.Attach(copy);
                    map[c] = copy;
                }
            foreach (var child in source.transform.children.ToList())
                CloneTree(child.gameObject, map, asset).transform.Attach(clone.transform);
            return clone;
        }

        #endregion
    }
}
