// Stand-in for Unity's MonoBehaviour, coroutines, Invoke and the player loop; Host is the small entry
// that the host program (example/) uses to register scenes, load one and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, root = routine };
            co.stack.Push(routine);
            Host.Step(co);
            if (!co.done) Host.coroutines.Add(co);
            return co;
        }

        /// <summary>
        /// Stops only the run it is given: a freshly made enumerator matches no run.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Host.coroutines)
                if (co.owner == this && ReferenceEquals(co.root, routine)) co.done = true;
        }

        /// <summary>
        /// Stops the runs started by this method name; nothing here starts a run by name.
        /// </summary>
        public void StopCoroutine(string methodName) { }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static string activeScene = "", nextScene;
        internal static bool loading;
        static int frame;

        /// <summary>Every line the engine and its stand-ins print, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        public static IDictionary<string, object> Prefs { get { return PlayerPrefs.store; } }

        internal struct Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        public static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Registers the code that builds a scene, under its name and build index.</summary>
        public static void Register(string name, int index, Action build)
        {
            while (sceneNames.Count <= index) sceneNames.Add(null);
            sceneNames[index] = name;
            builders[name] = build;
        }

        /// <summary>Holds a key down for the next frame.</summary>
        public static void Hold(KeyCode key) { held.Add(key); }

        /// <summary>Unloads the scene and builds the named one, then wakes its active objects.</summary>
        public static void Load(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("no scene " + name);
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent is null) DestroyNow(g);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            loads.Clear();
            nextScene = null;
            activeScene = name;
            loading = true;
            try { builders[name](); }
            finally { loading = false; }
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour) SerializedDefaults(c);
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy) Activated(g, true);
        }

        /// <summary>
        /// As Unity's serializer does, a serialized array or string left unset is empty, not null.
        /// </summary>
        static void SerializedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                    {
                        // Only arrays and strings are filled in. Unlike Unity, a serialized List
                        // or serializable class left null stays null, and a public field marked
                        // NonSerialized is filled too.
                        if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    }
        }

        /// <summary>
        /// One frame of 1/60 s: a scene load whose activation is allowed, Start, Update, coroutines,
        /// Invoke, LateUpdate, then destroys and LoadScene.
        /// </summary>
        public static void Frame()
        {
            frame++;
            foreach (AsyncOperation op in loads.ToArray())
            {
                // No real loading happens here: progress goes 0.3, 0.6, then 0.9 over three
                // frames, and a load whose activation is allowed takes place on the fourth. In
                // Unity, progress follows the actual loading.
                if (op.progress < 0.9f) op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    Load(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            // Each frame advances Time.time by exactly FrameTime times Time.timeScale, about
            // 0.0167 s at scale 1, unlike Unity, where deltaTime is the measured length of the
            // last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Running())
                if (!m.started && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            foreach (MonoBehaviour m in Running())
                if (m.started && m.isActiveAndEnabled) Call(m, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (!co.done && Ready(co)) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Pending p in invokes.ToArray())
                if (p.at <= Time.time)
                {
                    invokes.Remove(p);
                    if (!p.owner.destroyed) Call(p.owner, p.method);
                }
            foreach (MonoBehaviour m in Running())
                if (m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
            heldBefore.Clear();
            heldBefore.UnionWith(held);
            held.Clear();
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            if (nextScene != null) Load(nextScene);
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour m && m.enabled) list.Add(m);
            return list;
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void Activated(GameObject g, bool on)
        {
            if (loading) return;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour m) || m.destroyed) continue;
                if (on) Wake(m);
                else
                {
                    if (m.awoken && m.enabled) Call(m, "OnDisable");
                    foreach (Coroutine co in coroutines)
                        if (co.owner == m) co.done = true;
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = g.Tree();
                foreach (GameObject t in tree)
                    foreach (Component c in t.components.ToArray())
                        if (c is MonoBehaviour m && m.awoken)
                        {
                            if (m.enabled && t.activeInHierarchy) Call(m, "OnDisable");
                            Call(m, "OnDestroy");
                        }
                g.transform.Attach(null);
                foreach (GameObject t in tree)
                {
                    t.destroyed = true;
                    foreach (Component c in t.components) c.destroyed = true;
                    objects.Remove(t);
                }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable");
                    Call(m, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame == frame) return false;
            if (co.wait is WaitForSeconds) return Time.time >= co.resumeAt;
            if (co.wait is AsyncOperation op) return op.isDone;
            if (co.wait is Coroutine other) return other.done;
            return true;
        }

        internal static void Step(Coroutine co)
        {
            co.frame = frame;
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        co.stack.Push(nested);
                        continue;
                    }
                    co.wait = top.Current;
                    if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(co.owner, "coroutine", e);
            }
            co.done = true;
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            var key = (type, name);
            if (!methodCache.TryGetValue(key, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name) list.Add(mi);
                methodCache[key] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>The parameter types of the script methods of this name, for the host's input.</summary>
        public static Type[] ParameterTypes(MonoBehaviour m, string name)
        {
            foreach (MethodInfo mi in Methods(m.GetType(), name))
                if (mi.GetParameters().Length == 1) return new[] { mi.GetParameters()[0].ParameterType };
            return Methods(m.GetType(), name).Length > 0 ? Type.EmptyTypes : null;
        }

        /// <summary>
        /// Calls a script's method by name with no argument or one; an exception is printed, as
        /// Unity's console shows it, and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour m, string name, params object[] args)
        {
            foreach (MethodInfo mi in Methods(m.GetType(), name))
            {
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length != args.Length) continue;
                if (args.Length == 1 && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0])) continue;
                try
                {
                    object result = mi.Invoke(m, args);
                    if (result is IEnumerator routine) m.StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    Report(m, name, e.InnerException);
                }
                return;
            }
        }

        static void Report(MonoBehaviour m, string where, Exception e)
        {
            Print(e.GetType().Name + " in " + m.GetType().Name + "." + where + " on " + m.gameObject.name + ": " + e.Message);
        }
    }
}
