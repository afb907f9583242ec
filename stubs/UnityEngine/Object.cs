// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform):
// activation, the Transform tree, components, Find…, Instantiate and Destroy, done plainly for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : _name; }
            set { if (this is Component c) c.gameObject.name = value; else _name = value; }
        }

        public override string ToString() { return name; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // A destroyed object equals null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!(obj is null)) Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            // Only components are searched, so asking for GameObject finds nothing here, unlike
            // Unity, which returns each active GameObject.
            foreach (GameObject g in Host.objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }

        /// <summary>
        /// Copies the object's tree with its components' fields; references to objects inside the
        /// tree point at their copies. The copy lands at the scene root.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneTree(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject g in copy.Tree())
                if (g.activeInHierarchy) Host.Activated(g, true);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(source.name);
            g.tag = source.tag;
            g.active = source.active;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            if (!(parent is null)) g.transform.Attach(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, g.transform, map, pairs);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            // Every instance field of the script is copied, private and non-serialized ones too,
            // and a List is shared rather than copied. Unity's Instantiate copies only serialized
            // fields and gives the copy its own List.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        readonly Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform { go = this };
            components.Add(tr);
            Host.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (tr.parent is null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active != value) ChangeActivity(() => active = value);
        }

        /// <summary>
        /// Runs a change, then calls Awake, OnEnable or OnDisable on each object of this tree whose
        /// activeInHierarchy it changed.
        /// </summary>
        internal void ChangeActivity(Action change)
        {
            List<GameObject> tree = Tree();
            var before = tree.ConvertAll(g => g.activeInHierarchy);
            change();
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy) Host.Activated(tree[i], !before[i]);
        }

        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in tr.children.ToArray()) list.AddRange(child.gameObject.Tree());
            return list;
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T));
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy && !Host.loading) Host.Wake(m);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        /// <summary>
        /// This object and its children in order, depth first, skipping children switched off
        /// unless includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in tr.children)
                if (includeInactive || child.gameObject.active) child.gameObject.Collect(found, includeInactive);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject g in Host.objects)
                if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }

        /// <summary>
        /// Calls the named method, private ones too, on each script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // When no script has the method, nothing happens here, whereas Unity by default logs
            // an error. Activity isn't checked either, though Unity sends no messages to inactive
            // objects.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) Host.Call(m, methodName, value);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) Host.Call(m, methodName);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour m && m.awoken && go.activeInHierarchy && !Host.loading)
                    Host.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return enabledField && !destroyed && go.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Only the parents' positions and rotations are composed. There is no scale, unlike
            // Unity, where a parent's scale also moves and stretches its children.
            get { return parentField is null ? localPosition : parentField.position + parentField.rotation * localPosition; }
            set { localPosition = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position); }
        }

        public Quaternion rotation
        {
            get { return parentField is null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Transform parent { get { return parentField; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>
        /// Keeps the world pose, as Unity does by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            go.ChangeActivity(() => Attach(p));
            position = pos;
            rotation = rot;
        }

        internal void Attach(Transform p)
        {
            if (!(parentField is null)) parentField.children.Remove(this);
            parentField = p;
            if (!(p is null)) p.children.Add(this);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class ScriptableObject : Object { }
}
