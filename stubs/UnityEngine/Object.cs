// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject. No renderer: it keeps Unity's rules (a destroyed object equals null,
// Awake/OnEnable on AddComponent, Start before the first Update, a real transform hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class MissingReferenceException : SystemException
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;
        public virtual string name { get => m_Destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : m_Name ?? ""; set => m_Name = value; }
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// Uses the runtime identity hash, which two live objects can share; Unity's instance IDs
        /// are unique among loaded objects.
        /// </summary>
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && IsNull(this));
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static Object Instantiate(Object original) => Instantiate(original, null);
        public static Object Instantiate(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return GameObject.Clone(go, parent, true);
            if (original is Component c)
            {
                GameObject copy = GameObject.Clone(c.gameObject, parent, true);
                int index = c.gameObject.m_Components.IndexOf(c);
                return copy.m_Components[index];
            }
            Object o = (Object)Serialization.CloneObject(original);
            o.name = original.name + "(Clone)";
            return o;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original, null);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type t) => m_GameObject.GetComponent(t);
        public Component GetComponent(string t) => m_GameObject.GetComponent(t);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void SendMessage(string method, object value = null) => m_GameObject.SendMessage(method, value);

        internal bool m_Awoken, m_Started, m_EnabledCalled;

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying a Transform here destroys its whole GameObject; Unity refuses, logs an
            // error and leaves both the Transform and the GameObject in place.
            if (this is Transform) { m_GameObject.DestroyNow(); return; }
            if (m_EnabledCalled) { m_EnabledCalled = false; Engine.Message(this, "OnDisable"); }
            if (m_Awoken) Engine.Message(this, "OnDestroy");
            m_GameObject.m_Components.Remove(this);
            Engine.StopCoroutines(this);
            base.DestroyNow();
        }

        // Called when the component may have become live or stopped being live.
        internal void Refresh()
        {
            if (m_Destroyed || m_GameObject == null) return;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken) { m_Awoken = true; Engine.Message(this, "Awake"); if (m_Destroyed) return; }
            bool live = active && (!(this is Behaviour b) || b.enabled);
            if (live && !m_EnabledCalled) { m_EnabledCalled = true; Engine.Message(this, "OnEnable"); }
            else if (!live && m_EnabledCalled)
            {
                m_EnabledCalled = false;
                Engine.Message(this, "OnDisable");
                if (this is MonoBehaviour && !active) Engine.StopCoroutines(this);
            }
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); } }
        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This stub throws on an inactive GameObject; Unity logs this message as an error and
            // returns null instead of throwing.
            if (!gameObject.activeInHierarchy)
                throw new InvalidOperationException("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return Engine.StartCoroutine(this, routine);
        }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutine(routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t)
        {
            // Only fields are set up here, and no Awake or OnEnable message is sent; Unity calls
            // Awake and OnEnable on a ScriptableObject made by CreateInstance.
            var o = (ScriptableObject)Activator.CreateInstance(t, true);
            Serialization.InitFields(o);
            return o;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;
        Transform m_Transform;
        public Transform transform => m_Transform;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here and CompareTag just compares strings; Unity throws when a
        /// tag not defined in the Tag Manager is set, and CompareTag reports an undefined tag as an
        /// error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public GameObject gameObject => this;
        public bool isStatic { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_Transform.m_Awoken = true;
            Engine.AddRoot(this);
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshTree();
        }
        internal void RefreshTree()
        {
            foreach (Component c in m_Components.ToArray()) c.Refresh();
            for (int i = 0; i < m_Transform.childCount; i++) m_Transform.GetChild(i).gameObject.RefreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            Serialization.InitFields(c);
            m_Components.Add(c);
            c.Refresh();
            return c;
        }
        internal void AttachCloned(Component c) { c.m_GameObject = this; m_Components.Add(c); }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            if (m_Destroyed) return null;
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => m_Components.Where(type.IsInstanceOfType).ToArray();

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            for (int i = 0; i < m_Transform.childCount; i++)
                foreach (GameObject g in m_Transform.GetChild(i).gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            Tree(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) =>
            Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>(false).FirstOrDefault();
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // If no MonoBehaviour has the method, nothing happens here; Unity's default
            // RequireReceiver option logs an error when no receiver is found.
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(c.GetType(), methodName, 0);
                if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    if (slash < 0) return root;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.AllGameObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllGameObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            bool wasActive = activeInHierarchy;
            for (int i = m_Transform.childCount - 1; i >= 0; i--) m_Transform.GetChild(i).gameObject.DestroyNow();
            foreach (Component c in m_Components.ToArray())
            {
                if (c is Transform) continue;
                c.DestroyNow();
            }
            m_Transform.SetParent(null, false);
            Engine.RemoveRoot(this);
            m_Transform.m_Destroyed = true;
            base.DestroyNow();
        }

        internal static GameObject Clone(GameObject original, Transform parent, bool top)
        {
            var copy = new GameObject(top ? original.name + "(Clone)" : original.name);
            copy.m_ActiveSelf = false;
            copy.layer = original.layer;
            copy.tag = original.tag;
            Transform ot = original.transform, ct = copy.transform;
            ct.localPosition = ot.localPosition; ct.localRotation = ot.localRotation; ct.localScale = ot.localScale;
            if (parent != null) ct.SetParent(parent, false);
            foreach (Component c in original.m_Components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Serialization.CloneObject(c);
                cc.m_Awoken = cc.m_Started = cc.m_EnabledCalled = false;
                cc.m_Destroyed = false;
                (cc as Renderer)?.OwnBlock();
                copy.AttachCloned(cc);
            }
            for (int i = 0; i < ot.childCount; i++) Clone(ot.GetChild(i).gameObject, ct, false);
            if (top)
            {
                Serialization.RemapReferences(original, copy);
                copy.m_ActiveSelf = original.m_ActiveSelf;
                copy.RefreshTree();
            }
            else copy.m_ActiveSelf = original.m_ActiveSelf;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition = Vector3.zero;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(Math.Max(0, Math.Min(index, m_Parent.m_Children.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this.m_Parent || m_Destroyed) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (m_Parent != null) m_Parent.m_Children.Remove(this); else Engine.RemoveRoot(gameObject);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this); else if (!gameObject.m_Destroyed) Engine.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            gameObject.RefreshTree();
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.SetParent(null, true); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value) ; }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }
        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            from = from.normalized; to = to.normalized;
            Vector3 axis = Vector3.Cross(from, to);
            float d = Vector3.Dot(from, to);
            if (axis.sqrMagnitude < 1e-10f) return d > 0 ? Quaternion.identity : Quaternion.AngleAxis(180, Math.Abs(from.x) < 0.9f ? Vector3.Cross(from, Vector3.right) : Vector3.Cross(from, Vector3.up));
            return Quaternion.AngleAxis((float)(Math.Acos(Mathf.Clamp(d, -1, 1)) * Mathf.Rad2Deg), axis);
        }

        public Matrix4x4 localToWorldMatrix => m_Parent == null ? Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale)
            : m_Parent.localToWorldMatrix * Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? r : m_Parent.TransformPoint(r);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            Vector3 r = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Div(r.x, m_LocalScale.x), Div(r.y, m_LocalScale.y), Div(r.z, m_LocalScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);

        /// <summary>
        /// The offset is rotated by the local rotation and added to localPosition, so the parent's
        /// rotation and scale also apply to it: under a parent scaled by 2, Translate(1, 0, 0)
        /// moves the object 2 units. Unity adds TransformDirection(t) to the world position, so the
        /// parent's scale does not change the distance moved.
        /// </summary>
        public void Translate(Vector3 t) { localPosition += m_LocalRotation * t; }
        public void Rotate(Vector3 euler) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }
    }
}
