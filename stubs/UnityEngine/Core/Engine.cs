// Stand-in for Unity's player loop: object registry, message dispatch by reflection, activation, destruction, the frame driver (Frames) and Time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnGUI;
        }

        static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        static readonly List<Component> s_StartQueue = new List<Component>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<GameObject> s_Pending = new List<GameObject>();
        static int s_Defer;

        // The method a Unity message of this name reaches: most derived declaration first, any visibility.
        internal static MethodInfo FindMethod(Type type, string name, int argCount = 0)
        {
            if (s_Methods.TryGetValue((type, name, argCount), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo fallback = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                        continue;
                    if (m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                    fallback = fallback ?? m;
                }
                found = found ?? fallback;
            }
            s_Methods[(type, name, argCount)] = found;
            return found;
        }

        static Messages MessagesOf(Type t)
        {
            if (!s_Messages.TryGetValue(t, out Messages m))
            {
                s_Messages[t] = m = new Messages();
                foreach (FieldInfo f in typeof(Messages).GetFields())
                {
                    MethodInfo method = FindMethod(t, f.Name);
                    f.SetValue(m, method != null && method.GetParameters().Length == 0 ? method : null);
                }
            }
            return m;
        }

        // Calls a message like Unity: exceptions are logged, an IEnumerator result runs as a coroutine.
        internal static void Invoke(Component c, MethodInfo m, object[] args = null)
        {
            if (m == null)
                return;
            try
            {
                if (m.Invoke(c, args) is System.Collections.IEnumerator e && c is MonoBehaviour mb)
                    mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Register(GameObject go)
        {
            s_GameObjects.Add(go);
            go.m_Scene = SceneData.s_Active;
            if (s_Defer > 0)
            {
                go.m_Pending = true;
                s_Pending.Add(go);
            }
            else
            {
                UpdateActive(go);
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            c.m_Msgs = MessagesOf(c.GetType());
            if (c is Transform t)
                go.m_Transform = t;
            go.m_Components.Add(c);
            if (go.m_IsAsset)
                return;
            s_Components.Add(c);
            if (!go.m_ActiveInHierarchy)
                return;
            c.m_Awoken = true;
            Invoke(c, c.m_Msgs.Awake);
            if (!c.m_Destroyed && go.m_ActiveInHierarchy && (!(c is Behaviour b) || b.m_Enabled))
                Enable(c);
        }

        internal static RectTransform ReplaceTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            var rt = new RectTransform { m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale, m_Parent = old.m_Parent, m_Children = old.m_Children };
            rt.m_GameObject = go;
            rt.m_Msgs = old.m_Msgs;
            rt.m_Awoken = old.m_Awoken;
            rt.m_LiveEnabled = old.m_LiveEnabled;
            rt.m_Started = true;
            if (old.m_Parent != null)
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (Transform child in rt.m_Children)
                child.m_Parent = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            if (!go.m_IsAsset)
                s_Components.Add(rt);
            return rt;
        }

        internal static void Enable(Component c)
        {
            c.m_LiveEnabled = true;
            Invoke(c, c.m_Msgs.OnEnable);
            if (!c.m_Started && !c.m_StartQueued)
            {
                c.m_StartQueued = true;
                s_StartQueue.Add(c);
            }
        }

        internal static void Disable(Component c)
        {
            c.m_LiveEnabled = false;
            Invoke(c, c.m_Msgs.OnDisable);
        }

        // Brings the lifecycle of go and its children in line with their active state (Awake, OnEnable, OnDisable).
        internal static void UpdateActive(GameObject go)
        {
            Transform p = go.m_Transform.m_Parent;
            bool now = !go.m_Pending && !go.m_IsAsset && !go.m_Destroyed && go.m_ActiveSelf && (p == null || p.gameObject.m_ActiveInHierarchy);
            if (now == go.m_ActiveInHierarchy)
                return;
            go.m_ActiveInHierarchy = now;
            Component[] comps = go.m_Components.ToArray();
            if (now)
            {
                foreach (Component c in comps)
                {
                    if (!go.m_ActiveInHierarchy)
                        break;
                    if (c.m_Destroyed)
                        continue;
                    if (!c.m_Awoken)
                    {
                        c.m_Awoken = true;
                        Invoke(c, c.m_Msgs.Awake);
                    }
                    if (!c.m_LiveEnabled && !c.m_Destroyed && go.m_ActiveInHierarchy && (!(c is Behaviour b) || b.m_Enabled))
                        Enable(c);
                }
            }
            else
            {
                Coroutines.StopFor(go);
                foreach (Component c in comps)
                    if (c.m_LiveEnabled)
                        Disable(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                UpdateActive(child.gameObject);
        }

        // Objects created between BeginDefer and EndDefer (Instantiate, scene builders) wake up together at the end.
        internal static void BeginDefer() { s_Defer++; }

        internal static void EndDefer()
        {
            if (--s_Defer > 0)
                return;
            var batch = new HashSet<GameObject>(s_Pending);
            GameObject[] list = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (GameObject go in list)
                go.m_Pending = false;
            foreach (GameObject go in list)
            {
                GameObject top = go;
                while (top.m_Transform.m_Parent != null && batch.Contains(top.m_Transform.m_Parent.gameObject))
                    top = top.m_Transform.m_Parent.gameObject;
                UpdateActive(top);
            }
        }

        internal static void SetScene(GameObject go, SceneData scene)
        {
            go.m_Scene = scene;
            foreach (Transform child in go.m_Transform.m_Children)
                SetScene(child.gameObject, scene);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && !go.m_IsAsset)
                SetScene(go.m_Transform.root.gameObject, SceneData.s_DontDestroy);
        }

        internal static Object[] FindAll(Type type)
        {
            var result = new List<Object>();
            if (type == typeof(GameObject))
                result.AddRange(s_GameObjects.FindAll(g => !g.m_Destroyed && g.activeInHierarchy));
            else
                result.AddRange(s_Components.FindAll(c => !c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy));
            return result.ToArray();
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null)
                s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
                return;
            if ((obj as GameObject ?? (obj as Component)?.m_GameObject)?.m_IsAsset == true)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                go.m_ActiveSelf = false;
                UpdateActive(go);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        Kill(c);
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in all)
                    g.m_Destroyed = true;
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c.m_LiveEnabled)
                    Disable(c);
                Kill(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.gameObject, all);
        }

        static void Kill(Component c)
        {
            if (c.m_Destroyed)
                return;
            if (c.m_Awoken)
                Invoke(c, c.m_Msgs.OnDestroy);
            if (c is MonoBehaviour mb)
            {
                Coroutines.Stop(mb);
                Coroutines.CancelInvoke(mb);
            }
            c.m_Destroyed = true;
        }

        static void Each(Func<Messages, MethodInfo> message)
        {
            int n = s_Components.Count;
            for (int i = 0; i < n; i++)
            {
                Component c = s_Components[i];
                MethodInfo m = message(c.m_Msgs);
                if (m != null && c.m_Started && c.m_LiveEnabled && !c.m_Destroyed)
                    Invoke(c, m);
            }
        }

        static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                Component[] batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (Component c in batch)
                {
                    c.m_StartQueued = false;
                    if (c.m_Destroyed || c.m_Started || !c.m_LiveEnabled)
                        continue;
                    c.m_Started = true;
                    Invoke(c, c.m_Msgs.Start);
                }
            }
        }

        static void RunDestroys()
        {
            for (int guard = 0; guard < 100 && s_DestroyQueue.Count > 0; guard++)
            {
                Object[] due = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in due)
                    DestroyNow(o);
            }
        }

        internal static void Step(float dt)
        {
            Time.Advance(dt);
            Frames.RaisePhysicsStep();
            // FixedUpdate runs exactly once per step here, whatever dt and fixedDeltaTime are;
            // Unity runs it zero or more times a frame, once per elapsed fixedDeltaTime.
            Each(m => m.FixedUpdate);
            RunStarts();
            Each(m => m.Update);
            Coroutines.RunInvokes();
            Coroutines.Run(false);
            Frames.RaiseTweens();
            Each(m => m.LateUpdate);
            if (Frames.CallOnGUI)
                Each(m => m.OnGUI);
            Coroutines.Run(true);
            Frames.RaiseEndOfFrame();
            RunDestroys();
            SceneManager.RunPendingLoads();
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            Coroutines.Compact();
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                    DestroyNow(go);
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed)
                    DestroyNow(go);
            s_GameObjects.Clear();
            s_Components.Clear();
            s_StartQueue.Clear();
            s_DestroyQueue.Clear();
            s_Pending.Clear();
            s_Defer = 0;
            Coroutines.Clear();
            SceneManager.ResetScenes();
            Resources.ClearCache();
            Time.Reset();
        }
    }

    // Stand-in only: drives frames for the host and tests.
    public static class Frames
    {
        public static event Action PhysicsStep;
        public static event Action Tweens;
        public static event Action EndOfFrame;

        // OnGUI is sent after LateUpdate only while this is true.
        public static bool CallOnGUI { get; set; }

        public static void Step(float dt) { Engine.Step(dt); }

        public static void Advance(float seconds, float step = 1f / 30f)
        {
            for (double t = 0; t < seconds - 1e-6; t += step)
                Engine.Step((float)Math.Min(step, seconds - t));
        }

        public static void Reset() { Engine.Reset(); }

        internal static void RaisePhysicsStep() { Raise(PhysicsStep); }
        internal static void RaiseTweens() { Raise(Tweens); }
        internal static void RaiseEndOfFrame() { Raise(EndOfFrame); }

        static void Raise(Action a)
        {
            if (a == null)
                return;
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public static class Time
    {
        internal static double s_Time, s_Unscaled;

        /// <summary>
        /// Inside FixedUpdate this still gives the step's scaled dt, whereas Unity returns
        /// fixedDeltaTime there.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Unity's Time also has unscaledTime, fixedTime, realtimeSinceStartup and more; only these
        /// members exist here.
        /// </summary>
        public static float time { get { return (float)s_Time; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // dt is taken as given, whereas Unity caps deltaTime at maximumDeltaTime, a third of a
            // second by default.
            deltaTime = dt * timeScale;
            s_Time += deltaTime;
            s_Unscaled += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
