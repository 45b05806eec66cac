// Stand-in for the Unity engine's core (UnityEngine): objects, components, messages, coroutines.
// Not Unity: a small in-process host that runs the game's scripts; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs an imitation of Unity's object model on a single thread: each GameObject registers with
    /// Engine when it is built, and Engine wakes behaviours and calls their messages through
    /// reflection. Engine.Step plays one frame in this order: actions queued for the next frame,
    /// FixedUpdate and physics, Update, coroutines, LateUpdate, OnGUI, and then delayed destroys
    /// and any pending scene load. Prefab assets are kept out of Scene(). Instantiate copies a
    /// whole tree while building is raised, so Awake waits until the copies' references point at
    /// the new objects.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        /// <summary>
        /// Unity always delays destruction until after the current Update loop. Here a zero delay
        /// outside a frame destroys the object at once through ScheduleDestroy, so it already
        /// compares equal to null on the next line.
        /// </summary>
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.ScheduleDestroy(obj, Time.time + t); }

        /// <summary>
        /// Unity's Instantiate copies serialized fields through its serializer. Here each component
        /// is copied member by member, so lists and other reference fields stay shared with the
        /// original. Only Object references and arrays of Object are pointed at the copies.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Scene())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

        public void SendMessage(string method) { owner.SendMessage(method); }
        public void SendMessage(string method, SendMessageOptions options) { owner.SendMessage(method, options); }

        // Called on a component of an Instantiate clone after its fields were remapped.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override void OnCloned() { awoken = started = false; routines = new List<Coroutine>(); }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            Coroutine c = new Coroutine(this, routine);
            routines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Find(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// Unity sends both Awake and OnEnable to a new ScriptableObject. This stub calls only
        /// Awake.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            MethodInfo awake = Engine.Find(type, "Awake", false);
            if (awake != null) Engine.Run(() => awake.Invoke(so, null));
            return so;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        internal bool done;
        // A routine started during a frame resumes from its first yield in the next frame at the earliest.
        internal readonly int startFrame = Engine.Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal void Stop() { done = true; owner.routines.Remove(this); }

        /// <summary>
        /// A yielded Coroutine counts as ready here, so the routine resumes in the next frame.
        /// Unity instead waits until that coroutine has finished.
        /// </summary>
        bool Waiting()
        {
            if (waitFor is WaitForSeconds) return Time.time < resumeAt;
            if (waitFor is CustomYieldInstruction y) return y.keepWaiting;
            return false;
        }

        // Runs the routine to its next yield, unless what it waits for is not ready yet.
        internal void Step()
        {
            if (done || Waiting()) return;
            waitFor = null;
            while (!done)
            {
                bool more = false;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Engine.LogException(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = stack.Peek().Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, asset;
        readonly Transform ownTransform;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            ownTransform = rectTransform ? new RectTransform() : new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            Engine.Register(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy { get { return activeSelfField && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); } }
        internal bool IsAsset { get { return ownTransform.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            List<GameObject> tree = Engine.Tree(this);
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            activeSelfField = value;
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy) Engine.ActiveChanged(tree[i], !before[i]);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            // Unity's serializer gives a script's public string fields "" rather than null.
            if (c is MonoBehaviour)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.FieldType == typeof(string) && !f.IsInitOnly && f.GetValue(c) == null) f.SetValue(c, "");
            c.owner = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        IEnumerable<Component> Live() { return components.Where(c => !c.destroyed); }
        public T GetComponent<T>() { return Live().OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return Live().FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return Live().FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return Live().OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy && !destroyed)
                foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                    received |= Engine.Call(mb, method, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.Scene())
            {
                if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = path.Length - 2; i >= 0 && match; i--) { t = t.parent; match = t != null && t.name == path[i]; }
                if (match && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// An undefined tag gives an empty array in this stub. Unity throws a UnityException
        /// instead.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Scene().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component
    {
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Transform parent { get { return parentField; } set { SetParent(value, true); } }
        public Transform root { get { return parentField == null ? this : parentField.root; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            if (parentField != null) parentField.children.Remove(this);
            parentField = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        // Finds a descendant by a path of names ("A/B"), inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
            set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentField == null ? localRot : parentField.rotation * localRot; }
            set { localRot = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 lossyScale
        {
            get
            {
                if (parentField == null) return localScl;
                Vector3 p = parentField.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            return parentField == null ? v : parentField.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRot) * ((parentField == null ? p : parentField.InverseTransformPoint(p)) - localPos);
            return new Vector3(v.x / localScl.x, v.y / localScl.y, v.z / localScl.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    // The engine's own state and loop; the host drives it through EngineHost.Host.
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int building;
        internal static bool inFrame;
        internal static string pendingScene;
        internal static bool InOnGUI;
        internal static readonly List<string> Drawn = new List<string>();
        internal static string Clicked;
        internal static int Frame;
        internal static event Action OnReset;
        // Answers that arrive in the next frame, as a server's would.
        internal static readonly List<Action> nextFrame = new List<Action>();

        internal static void ResetAll()
        {
            objects.Clear(); pendingDestroy.Clear(); Drawn.Clear(); nextFrame.Clear();
            building = 0; inFrame = false; pendingScene = null; InOnGUI = false; Clicked = null; Frame = 0;
            OnReset?.Invoke();
        }

        internal static IEnumerable<GameObject> Scene() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }
        internal static IEnumerable<T> All<T>() { return Scene().SelectMany(g => g.GetComponents<T>()).ToList(); }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
            return list;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && building == 0 && !c.gameObject.IsAsset && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
        }

        // Wakes every active scene behaviour that has not woken yet, in creation order.
        internal static void WakeAll()
        {
            foreach (GameObject go in Scene())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.IsAsset || building > 0) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (nowActive) { if (!mb.awoken) Wake(mb); else if (mb.enabled) Call(mb, "OnEnable"); }
                else if (mb.awoken)
                {
                    mb.StopAllCoroutines();
                    if (mb.enabled) Call(mb, "OnDisable");
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            if (at <= Time.time && !inFrame) DestroyNow(obj);
            else pendingDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        /// <summary>
        /// Passing a Transform here destroys its whole GameObject. Unity refuses to destroy a
        /// Transform component and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Enumerable.Reverse(Tree(go)))
                {
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null, false);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                mb.StopAllCoroutines();
                if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            building++;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map, copies);
                root.name = source.name + "(Clone)";
                if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
                else { root.transform.position = source.transform.position; root.transform.rotation = source.transform.rotation; }
                foreach (Component c in copies) { Remap(c, map); c.OnCloned(); }
            }
            finally { building--; }
            if (building == 0)
                foreach (GameObject g in Tree(root))
                    if (g.activeInHierarchy) foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>()) Wake(mb);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag };
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform r) { ((RectTransform)go.transform).sizeDelta = r.sizeDelta; }
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)c.ShallowCopy();
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map, copies);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            Type type = c.GetType();
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[type] = fields = list.ToArray();
            }
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                    f.SetValue(c, copy);
                }
            }
        }

        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || (n == 1 && !withArg)) continue;
                    if (found == null || n == 1) found = m;
                }
            methods[(type, name, withArg)] = found;
            return found;
        }

        // Calls a Unity message on one behaviour; IEnumerator results run as coroutines.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Find(mb.GetType(), name, withArg);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            Run(() =>
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            });
            return true;
        }

        internal static void SendToAll(string method, object arg)
        {
            foreach (GameObject go in Scene())
                if (go.activeInHierarchy) go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Run(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static List<MonoBehaviour> Running()
        {
            return All<MonoBehaviour>().Where(m => m.awoken && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed).ToList();
        }

        // Every behaviour not yet started gets its Start, also those that these Starts create.
        static void StartPending()
        {
            List<MonoBehaviour> pending;
            while ((pending = Running().Where(m => !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour mb in pending)
                    if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
        }

        static void Each(string message)
        {
            // A behaviour created or activated during this frame gets its Start before its first message.
            StartPending();
            foreach (MonoBehaviour mb in Running())
                if (mb.isActiveAndEnabled && !mb.destroyed) Call(mb, message);
        }

        // One frame of the player loop with a fixed step of 0.02 s.
        internal static void Step()
        {
            inFrame = true;
            Frame++;
            // Every frame here lasts 0.02 s times timeScale and runs exactly one FixedUpdate.
            // Unity measures the real frame time and may run zero or several FixedUpdates in one
            // frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); Run(a); }
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
                Run(() => Physics.Simulate(Time.deltaTime));
            }
            Each("Update");
            foreach (MonoBehaviour mb in Running())
                foreach (Coroutine c in mb.routines.ToArray()) if (c.startFrame < Frame) c.Step();
            Each("LateUpdate");
            Drawn.Clear();
            InOnGUI = true;
            // OnGUI runs once per frame here. Unity calls it once for each GUI event, such as
            // layout and repaint.
            try { Each("OnGUI"); }
            finally { InOnGUI = false; }
            Clicked = null;
            Input.EndFrame();
            foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
                if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            inFrame = false;
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; Application.LoadNow(s); }
        }
    }
}
