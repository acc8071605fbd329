// Stand-in for the Unity player loop: what the host program (Player, or a test) drives. It keeps the
// scene's objects, sends the MonoBehaviour messages, runs coroutines and invokes, destroys at the end of
// the frame and loads the scenes that the host registered. Time advances by a fixed step per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 30f;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> s_Prefabs = new Dictionary<string, Action<GameObject>>();
        static readonly List<CoroutineState> s_Coroutines = new List<CoroutineState>();
        static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour mb, string method, float time)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string s_PendingScene;
        static AsyncOperation s_PendingSceneOp;
        static bool s_PendingAdditive;
        static bool s_Started;

        public static int frameCount { get; private set; }
        public static string activeScene { get; private set; } = "";
        public static bool quitRequested { get; internal set; }
        /// <summary>Called once each frame before the Update messages (the host's own per-frame work).</summary>
        public static event Action BeforeUpdate;

        /// <summary>Clears everything: objects, scenes, time, paths and prefs. For a fresh run or test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) if (go) go.DestroyNow();
            s_Roots.Clear(); s_Scenes.Clear(); s_Prefabs.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_Invokes.Clear();
            s_PendingScene = null; s_Started = false; activeScene = ""; frameCount = 0; quitRequested = false; BeforeUpdate = null;
            Time.Reset(); PlayerPrefs.DeleteAll(); Input.Reset(); Application.isPlaying = true; Microphone.Reset();
            Application.logMessageReceived = null; AI.NavMesh.Triangulation = default;
        }

        /// <summary>Sets the data folder (Application.dataPath) with StreamingAssets/ and Persistent/ inside it.</summary>
        public static void SetDataPath(string dataPath)
        {
            dataPath = System.IO.Path.GetFullPath(dataPath).Replace('\\', '/').TrimEnd('/');
            Application.dataPath = dataPath;
            Application.streamingAssetsPath = dataPath + "/StreamingAssets";
            Application.persistentDataPath = dataPath + "/Persistent";
            Application.temporaryCachePath = dataPath + "/Persistent/Temp";
        }

        /// <summary>Edit mode: Application.isPlaying is false, as when the editor runs a tool (until Reset).</summary>
        public static void SetEditMode(bool edit) { Application.isPlaying = !edit; }

        /// <summary>Registers how a scene is built: the objects that loading it creates.</summary>
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }
        public static bool HasScene(string name) => s_Scenes.ContainsKey(name);

        /// <summary>Registers what a prefab holds: a bundle's "name.prefab" then loads as a blank object that
        /// build fills with components and children (parent a child before adding behaviours to it), none
        /// of them awake, as in a prefab asset.</summary>
        public static void RegisterPrefab(string name, Action<GameObject> build) { s_Prefabs[name] = build; }
        internal static void BuildPrefab(GameObject prefab)
        {
            if (!s_Prefabs.TryGetValue(prefab.name, out Action<GameObject> build)) return;
            prefab.m_ActiveSelf = false;
            build(prefab);
            prefab.m_ActiveSelf = true;
        }

        /// <summary>Runs [RuntimeInitializeOnLoadMethod] methods once, then builds the first scene.</summary>
        public static void Start(string firstScene)
        {
            if (!s_Started)
            {
                s_Started = true;
                // Every [RuntimeInitializeOnLoadMethod] method runs here, before the first scene
                // is built, whatever load type its attribute names; in Unity the default load type
                // runs it after the first scene has loaded.
                foreach (Assembly a in GameAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) && !m.ContainsGenericParameters)
                                m.Invoke(null, null);
                }
            }
            LoadSceneNow(firstScene);
        }

        // The loaded assemblies that use the engine, and those they reference (loaded here if needed).
        static List<Assembly> GameAssemblies()
        {
            var found = new List<Assembly>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            var seen = new HashSet<string>();
            string engine = typeof(Engine).Assembly.GetName().Name;
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                if (a.IsDynamic || !seen.Add(a.GetName().Name)) continue;
                AssemblyName[] refs = a.GetReferencedAssemblies();
                if (a.GetName().Name != engine && !refs.Any(r => r.Name == engine)) continue;
                found.Add(a);
                foreach (AssemblyName r in refs)
                    if (!seen.Contains(r.Name)) try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
            }
            return found;
        }

        internal static void RequestScene(string name, AsyncOperation op, bool additive = false)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            s_PendingScene = name;
            s_PendingSceneOp = op;
            s_PendingAdditive = additive;
        }

        /// <summary>Builds a scene; a single (not additive) load first destroys every object not kept on load.</summary>
        internal static void LoadSceneNow(string name, bool additive = false)
        {
            if (!additive)
            {
                foreach (GameObject go in s_Roots.ToArray())
                    if (go && !go.m_DontDestroy) go.DestroyNow();
                activeScene = name;
            }
            if (s_Scenes.TryGetValue(name, out Action build)) build();
        }

        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, end of frame, destroys, scene loads.</summary>
        public static void Step()
        {
            Time.Advance(FrameStep);
            frameCount++;
            BeforeUpdate?.Invoke();
            List<Component> live = LiveBehaviours();
            foreach (Component c in live)
                if (!c.m_Started && IsLive(c)) { c.m_Started = true; Message(c, "Start"); }
            // FixedUpdate runs exactly once per frame, just before Update and on the same
            // FrameStep; Unity calls it on its own fixed timestep, 0.02 s by default, so zero, one
            // or several times in a frame.
            foreach (Component c in live) if (IsLive(c) && c.m_Started) Message(c, "FixedUpdate");
            foreach (Component c in live) if (IsLive(c) && c.m_Started) Message(c, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Component c in LiveBehaviours()) if (IsLive(c) && c.m_Started) Message(c, "LateUpdate");
            Graphics.RenderCameras();
            RunCoroutines(true);
            // Objects destroyed during the frame go only after rendering and after the
            // end-of-frame coroutines; Unity does that destruction before rendering.
            RunDestroys();
            Input.EndFrame();
            if (s_PendingScene != null)
            {
                string s = s_PendingScene; AsyncOperation op = s_PendingSceneOp;
                s_PendingScene = null; s_PendingSceneOp = null;
                LoadSceneNow(s, s_PendingAdditive);
                op?.Complete();
            }
        }

        /// <summary>Runs frames until Application.Quit() or until maxFrames have passed (0: no limit).</summary>
        public static int Run(int maxFrames)
        {
            int n = 0;
            while (!quitRequested && (maxFrames <= 0 || n < maxFrames)) { Step(); n++; }
            return n;
        }

        /// <summary>Runs frames until the condition holds or maxFrames have passed; true when it holds.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Step(); }
            return condition();
        }

        static bool IsLive(Component c) => !c.m_Destroyed && c.m_EnabledCalled;
        static List<Component> LiveBehaviours()
        {
            var list = new List<Component>();
            foreach (GameObject go in AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components) if (c is MonoBehaviour && c.m_EnabledCalled) list.Add(c);
            return list;
        }

        internal static IEnumerable<GameObject> Roots() => s_Roots.Where(g => !g.m_Destroyed).ToArray();
        internal static IEnumerable<GameObject> AllGameObjects()
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.gameObject); for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i)); }
            foreach (GameObject g in s_Roots.ToArray()) if (!g.m_Destroyed) Walk(g.transform);
            return list;
        }
        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.ContainsGenericParameters);
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static void Message(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, null);
                if (r is IEnumerator e && name == "Start") StartCoroutine((MonoBehaviour)c, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---- destroy and invoke ----
        internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }
        static void RunDestroys()
        {
            foreach (var d in s_Destroys.ToArray())
            {
                if (d.time > Time.time + 1e-4f) continue;
                s_Destroys.Remove(d);
                if (d.obj) d.obj.DestroyNow();
            }
        }
        internal static void Invoke(MonoBehaviour mb, string method, float t) { s_Invokes.Add((mb, method, Time.time + t)); }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method)); }
        static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (i.time > Time.time + 1e-4f) continue;
                s_Invokes.Remove(i);
                if (!i.mb) continue;
                try { FindMethod(i.mb.GetType(), i.method, 0)?.Invoke(i.mb, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        // ---- coroutines ----
        class CoroutineState
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn;
            public bool endOfFrame;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var st = new CoroutineState { owner = owner, handle = new Coroutine() };
            st.handle.m_Routine = routine;
            st.stack.Push(routine);
            s_Coroutines.Add(st);
            Advance(st);
            return st.handle;
        }
        internal static void StopCoroutine(Coroutine c)
        {
            foreach (CoroutineState st in s_Coroutines.Where(s => s.handle == c).ToArray()) Finish(st);
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (CoroutineState st in s_Coroutines.Where(s => s.owner == (object)owner && s.handle.m_Routine == routine).ToArray()) Finish(st);
        }
        internal static void StopCoroutines(Component owner)
        {
            foreach (CoroutineState st in s_Coroutines.Where(s => s.owner == (object)owner).ToArray()) Finish(st);
        }
        static void Finish(CoroutineState st) { st.handle.m_Done = true; s_Coroutines.Remove(st); }

        static bool Ready(CoroutineState st)
        {
            object w = st.waitingOn;
            switch (w)
            {
                case WaitForSeconds s: return Time.time + 1e-4f >= s.m_Until;
                case Coroutine c: return c.m_Done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (CoroutineState st in s_Coroutines.ToArray())
            {
                if (!s_Coroutines.Contains(st) || st.endOfFrame != endOfFrame) continue;
                if (!st.owner || !st.owner.gameObject.activeInHierarchy) { Finish(st); continue; }
                if (!Ready(st)) continue;
                Advance(st);
            }
        }

        static void Advance(CoroutineState st)
        {
            st.waitingOn = null; st.endOfFrame = false;
            while (st.stack.Count > 0)
            {
                IEnumerator top = st.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(st); return; }
                if (!s_Coroutines.Contains(st)) return;
                if (!more) { st.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { st.stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) ws.m_Until = Time.time + ws.m_Seconds;
                if (y is WaitForEndOfFrame) st.endOfFrame = true;
                st.waitingOn = y;
                if (y is Coroutine c && c.m_Done) continue;
                return;
            }
            Finish(st);
        }
    }

    internal static class Serialization
    {
        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>As Unity's serializer leaves a new object: serialized arrays, lists and strings empty, not null,
        /// and fields of a [Serializable] class of the game holding an instance (to a depth of 10).</summary>
        internal static void InitFields(object o) => InitFields(o, 0);
        static void InitFields(object o, int depth)
        {
            if (o is Component && !(o is MonoBehaviour)) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (depth < 10 && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.IsDefined(typeof(SerializableAttribute), false)
                         && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
                {
                    object v = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                    InitFields(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>A copy of an object's fields, with arrays, lists and [Serializable] class values copied, not shared.</summary>
        internal static object CloneObject(object o)
        {
            object copy = s_Clone.Invoke(o, null);
            foreach (FieldInfo f in Fields(o.GetType())) f.SetValue(copy, CopyValue(f.GetValue(o), 0));
            return copy;
        }

        // A plain class that Unity serializes by value (not an engine object, not a system type).
        static bool IsPlain(object v) => v != null && !(v is Object) && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false)
            && !(v.GetType().Namespace ?? "").StartsWith("System");
        static bool IsList(object v) => v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>);
        static bool IsWalked(object v) => v is Array a ? !a.GetType().GetElementType().IsValueType && a.GetType().GetElementType() != typeof(string)
            : IsList(v) || IsPlain(v);

        static object CopyValue(object v, int depth)
        {
            if (depth > 10 || !(v is Array || IsList(v) || IsPlain(v))) return v;
            if (v is Array a)
            {
                var c = (Array)a.Clone();
                if (IsWalked(a)) for (int i = 0; i < c.Length; i++) c.SetValue(CopyValue(c.GetValue(i), depth + 1), i);
                return c;
            }
            if (v is IList l)
            {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) c.Add(CopyValue(e, depth + 1));
                return c;
            }
            object copy = s_Clone.Invoke(v, null);
            foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), depth + 1));
            return copy;
        }

        // Points engine-object references held in the value (directly or inside copied arrays, lists and
        // plain classes) at their copies.
        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
            if (depth > 10 || !IsWalked(v)) return v;
            if (v is Array a) for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
            else if (v is IList l) for (int i = 0; i < l.Count; i++) l[i] = Remap(l[i], map, depth + 1);
            else foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(v, Remap(f.GetValue(v), map, depth + 1));
            return v;
        }

        /// <summary>Points references to objects inside the original hierarchy at their copies.</summary>
        internal static void RemapReferences(GameObject original, GameObject copy)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            void Pair(Transform a, Transform b)
            {
                map[a.gameObject] = b.gameObject;
                var ca = a.gameObject.m_Components; var cb = b.gameObject.m_Components;
                for (int i = 0; i < ca.Count && i < cb.Count; i++) map[ca[i]] = cb[i];
                for (int i = 0; i < a.childCount; i++) Pair(a.GetChild(i), b.GetChild(i));
            }
            Pair(original.transform, copy.transform);
            foreach (Component c in copy.GetComponentsInChildren<Component>(true))
            {
                if (c is Transform) continue;
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(c, Remap(f.GetValue(c), map, 0));
            }
        }
    }
}
