// Stand-in for Unity's player loop, not a Unity API: the frame (Start, triggers, Update,
// coroutines, then the deferred destroys and scene load), the registered scenes and prefabs, and
// the few members that the player stand-in and the tests drive it with.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public static class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Collider2D> colliders = new List<Collider2D>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static HashSet<long> contacts = new HashSet<long>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        internal static int building;
        internal static bool inFrame;
        internal static bool assetMode;

        internal static int frameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }

        // Forgets every object, routine, scene and prefab, and starts the clock again.
        public static void Reset() {
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            colliders = new List<Collider2D>();
            routines = new List<Coroutine>();
            pendingDestroy = new List<Object>();
            pendingStart = new List<MonoBehaviour>();
            pendingAwake = new List<MonoBehaviour>();
            contacts = new HashSet<long>();
            scenes.Clear();
            prefabs.Clear();
            pendingScene = null;
            building = 0;
            inFrame = false;
            frameCount = 0;
            QuitRequested = false;
            Input.Reset();
        }

        public static void RegisterScene(string name, Action build) {
            scenes[name] = build;
        }

        // Builds a prefab: its objects stay out of every scene and run no messages.
        public static void RegisterPrefab(string path, Func<GameObject> build) {
            assetMode = true;
            try {
                prefabs[path] = build();
            } finally {
                assetMode = false;
            }
        }

        internal static bool HasScene(string name) {
            return scenes.ContainsKey(name);
        }

        internal static void RequestScene(string name) {
            pendingScene = name;
        }

        // Destroys every object not kept by DontDestroyOnLoad and builds the named scene.
        public static void LoadScene(string name) {
            foreach (GameObject go in objects.ToArray()) {
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            Compact();
            Console.WriteLine("Scene: " + name);
            BeginBuild();
            try {
                scenes[name]();
            } finally {
                EndBuild();
            }
        }

        // The objects without a parent, in the order they were made.
        public static List<GameObject> Roots() {
            return objects.FindAll(go => !go.destroyed && go.transform.parent == null);
        }

        /// <summary>
        /// Only Start, the trigger messages, Update and coroutine steps run here; Unity's
        /// FixedUpdate, LateUpdate, OnEnable and OnDisable are never sent by this stub.
        /// </summary>
        public static void RunFrame() {
            inFrame = true;
            List<MonoBehaviour> starting = pendingStart;
            pendingStart = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in starting) {
                if (mb.IsGone || mb.started) continue;
                if (!mb.enabled || !mb.gameObject.activeInHierarchy) {
                    pendingStart.Add(mb);
                    continue;
                }
                mb.started = true;
                Send(mb, "Start", null);
            }

            Physics.Step();

            foreach (MonoBehaviour mb in behaviours.ToArray()) {
                if (mb.started && mb.enabled && !mb.IsGone && mb.gameObject.activeInHierarchy) Send(mb, "Update", null);
            }

            foreach (Coroutine coroutine in routines.ToArray()) {
                if (!coroutine.done && coroutine.Ready()) coroutine.Step();
            }
            routines.RemoveAll(c => c.done);

            foreach (Object obj in pendingDestroy.ToArray()) {
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component component) DestroyComponent(component);
            }
            pendingDestroy.Clear();
            Compact();

            string scene = pendingScene;
            pendingScene = null;
            if (scene != null) LoadScene(scene);

            Input.EndFrame();
            frameCount++;
            inFrame = false;
        }

        internal static void BeginBuild() {
            building++;
        }

        // Once the outermost scene or prefab copy is built and wired, its active behaviours wake.
        internal static void EndBuild() {
            if (--building > 0) return;
            List<MonoBehaviour> waking = pendingAwake;
            pendingAwake = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in waking) {
                if (!mb.awoken && !mb.IsGone && mb.gameObject.activeInHierarchy) Awake(mb);
            }
        }

        internal static void Added(Component component) {
            if (component is Collider2D collider) colliders.Add(collider);
            if (!(component is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (building > 0) pendingAwake.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        static void Awake(MonoBehaviour mb) {
            mb.awoken = true;
            pendingStart.Add(mb);
            Send(mb, "Awake", null);
        }

        internal static void AwakeTree(GameObject go) {
            if (!go.activeSelf) return;
            foreach (Component component in go.components.ToArray()) {
                if (component is MonoBehaviour mb && !mb.awoken && !mb.IsGone) Awake(mb);
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                AwakeTree(child.gameObject);
            }
        }

        internal static void StopTree(GameObject go) {
            foreach (Component component in go.components) {
                (component as MonoBehaviour)?.StopAll();
            }
            foreach (Transform child in go.transform.children) {
                StopTree(child.gameObject);
            }
        }

        /// <summary>
        /// Unlike Unity, no OnDisable or OnDestroy is sent to the destroyed behaviours; their
        /// coroutines just stop.
        /// </summary>
        static void DestroyNow(GameObject go) {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) {
                DestroyNow(child.gameObject);
            }
            foreach (Component component in go.components) {
                component.destroyed = true;
                (component as MonoBehaviour)?.StopAll();
            }
            go.destroyed = true;
            go.transform.SetParent(null, false);
        }

        static void DestroyComponent(Component component) {
            if (component.IsGone || component is Transform) return;
            component.destroyed = true;
            (component as MonoBehaviour)?.StopAll();
            component.gameObject.components.Remove(component);
        }

        static void Compact() {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.IsGone);
            colliders.RemoveAll(c => c.IsGone);
        }

        internal static bool Handles(GameObject go, string message) {
            foreach (Component component in go.components) {
                if (component is MonoBehaviour && Method(component.GetType(), message) != null) return true;
            }
            return false;
        }

        static MethodInfo Method(Type type, string message) {
            if (!messages.TryGetValue((type, message), out MethodInfo method)) {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            return method;
        }

        // Calls a message on one behaviour; an exception is printed, as Unity logs it.
        internal static void Send(MonoBehaviour mb, string message, object argument) {
            MethodInfo method = Method(mb.GetType(), message);
            if (method == null) return;
            try {
                method.Invoke(mb, argument == null ? null : new[] { argument });
            } catch (TargetInvocationException e) {
                LogException(e.InnerException);
            }
        }

        internal static void SendToAll(GameObject go, string message, object argument) {
            foreach (Component component in go.components.ToArray()) {
                if (component is MonoBehaviour mb) Send(mb, message, argument);
            }
        }

        internal static bool Touching(long pair) {
            return contacts.Contains(pair);
        }

        internal static void SetContacts(HashSet<long> now) {
            contacts = now;
        }

        /// <summary>
        /// Only the first stack frame is printed, where Unity's console keeps the whole stack
        /// trace.
        /// </summary>
        internal static void LogException(Exception e) {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Where(e));
        }

        static string Where(Exception e) {
            string trace = e.StackTrace ?? "";
            int at = trace.IndexOf(" at ", StringComparison.Ordinal);
            if (at < 0) return "";
            int end = trace.IndexOf('\n', at);
            return " (" + (end < 0 ? trace.Substring(at + 4) : trace.Substring(at + 4, end - at - 4)).Trim() + ")";
        }
    }
}
