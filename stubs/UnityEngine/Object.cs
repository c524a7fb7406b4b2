// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour (object model; lifecycle lives in Core/Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int s_NextId;
        [NonSerialized] internal string m_Name;
        [NonSerialized] internal int m_InstanceID = ++s_NextId;
        [NonSerialized] internal bool m_Destroyed;

        /// <summary>
        /// Reading or setting name on a destroyed object still works here; Unity throws
        /// MissingReferenceException instead.
        /// </summary>
        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        internal static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }

        /// <summary>
        /// Unity also gives Object an implicit conversion to bool that is true only for a live
        /// object; this stub has none, so if (obj) does not compile here.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            if ((object)x == null || (object)y == null)
                return !Alive(x) && !Alive(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return Alive(this) ? name + " (" + GetType().FullName + ")" : "null"; }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, true); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad(target); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { var all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type); }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true, m_ActiveInHierarchy, m_Pending, m_IsAsset;
        [NonSerialized] internal SceneData m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
        {
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        internal GameObject(string name, bool rect, bool asset)
        {
            m_Name = name;
            m_IsAsset = asset;
            Engine.Attach(this, rect ? new RectTransform() : new Transform());
            if (!asset)
                Engine.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is kept as the layer here; Unity rejects values outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public Scene scene { get { return new Scene(m_Scene); } }

        // Active flags up the parent chain (for live objects the same as the lifecycle state).
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            Engine.UpdateActive(this);
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null)
                        AddComponent(t);
            if (componentType == typeof(RectTransform))
                return m_Transform is RectTransform ? null : Engine.ReplaceTransform(this);
            if (componentType == typeof(Transform))
                return null;
            var c = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
        public Component[] GetComponents(Type type) { return m_Components.FindAll(type.IsInstanceOfType).ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            if (includeInactive || activeInHierarchy)
                Collect(this, type, includeInactive, result);
            return result.ToArray();
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            result.AddRange(go.m_Components.FindAll(type.IsInstanceOfType));
            foreach (Transform child in go.m_Transform.m_Children)
                if (includeInactive || child.gameObject.m_ActiveSelf)
                    Collect(child.gameObject, type, includeInactive, result);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                var m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
                if (m == null)
                    continue;
                received = true;
                Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (Object o in Engine.FindAll(typeof(GameObject)))
            {
                var go = (GameObject)o;
                if (go.name == name)
                    return go;
                int slash = name.IndexOf('/');
                if (slash > 0 && go.m_Transform.m_Parent == null && go.name == name.Substring(0, slash))
                {
                    Transform t = go.m_Transform.Find(name.Substring(slash + 1));
                    if (t != null)
                        return t.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal Engine.Messages m_Msgs;
        [NonSerialized] internal bool m_Awoken, m_LiveEnabled, m_Started, m_StartQueued;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        internal override string GetName() { return m_GameObject != null ? m_GameObject.name : m_Name; }
        internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else m_Name = value; }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (m_GameObject == null || !m_GameObject.m_ActiveInHierarchy || !m_Awoken)
                    return;
                if (value && !m_LiveEnabled)
                    Engine.Enable(this);
                else if (!value && m_LiveEnabled)
                    Engine.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Coroutines.AddInvoke(this, methodName, time, repeatRate); }
    }
}
