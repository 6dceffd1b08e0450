// Stand-in for Unity's Object, GameObject and Component: names, components, Find, Instantiate
// (a fresh copy of a prefab), deferred Destroy and DontDestroyOnLoad. It draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        internal virtual bool IsGone => destroyed;

        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.IsGone;
            bool bNull = ReferenceEquals(b, null) || b.IsGone;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : other == null && IsGone;
        }

        public override int GetHashCode() {
            return id;
        }

        /// <summary>
        /// Only a GameObject can be cloned: a Component original, which Unity accepts and answers
        /// with the matching component on the copy, throws here with the null message. The rotation
        /// argument is ignored and the copy's z turn is set to zero.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object {
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null)) {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Engine.BeginBuild();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component from && !(from is Transform)) {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent);
            clone.transform.position = position;
            clone.transform.rotationZ = 0;
            Engine.EndBuild();
            return clone as T;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotationZ = source.transform.rotationZ;
            if (source.transform is RectTransform rect) {
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component component in source.components) {
                if (component is Transform) continue;
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in source.transform.children) {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // Copies what Unity serializes: every field of the engine's own components, and the public
        // fields of scripts. References into the copied tree point at the copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            if (from is Behaviour behaviour) {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Private fields marked SerializeField are skipped here, though Unity copies
                    // them.
                    if (!engineType && !field.IsPublic) continue;
                    // A list or other reference held in a public field is shared with the
                    // original, where Unity gives the clone its own serialized copy; only Object
                    // arrays are rebuilt and remapped.
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object obj && map.TryGetValue(obj, out Object mapped)) {
                return mapped;
            }
            if (value is Object[] array) {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) {
                    copy.SetValue(Remap(array[i], map), i);
                }
                return copy;
            }
            return value;
        }

        // Removes it at the end of the frame.
        public static void Destroy(Object obj) {
            if (obj == null) return;
            Engine.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// Unity honours only a root object and warns otherwise; this stub walks up from a child
        /// and keeps its whole root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal readonly bool live;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            live = !Engine.assetMode;
            if (live) Engine.objects.Add(this);
            foreach (Type type in components) {
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
            }
        }

        public bool activeSelf {
            get { return active; }
            internal set { active = value; }
        }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (!live || wasActive == activeInHierarchy) return;
            if (value) {
                if (Engine.building == 0) Engine.AwakeTree(this);
            } else {
                Engine.StopTree(this);
            }
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type) {
            if (type == null) return null;
            foreach (Component component in components) {
                if (type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            if (type == null || !typeof(Component).IsAssignableFrom(type)) {
                Debug.LogError("AddComponent asking for invalid type");
                return null;
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (live) Engine.Added(component);
            return component;
        }

        // Finds an active object by name; "A/B" finds B whose parent is A.
        public static GameObject Find(string name) {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects) {
                if (go.destroyed || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == path[i]) {
                    t = t.parent;
                    i--;
                }
                if (i < 0) return go;
            }
            return null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        internal override bool IsGone => destroyed || gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type) {
            return gameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }
}
