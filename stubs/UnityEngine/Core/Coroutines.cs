// Stand-in for Unity's coroutine scheduler, yield instructions and MonoBehaviour.InvokeRepeating timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Runs as a nested routine: it yields null while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone exists here; Unity's AsyncOperation also has progress, allowSceneActivation,
        /// priority and a completed event.
        /// </summary>
        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal double m_ResumeAt;
        internal bool m_Done, m_Stopped;
    }

    internal static class Coroutines
    {
        sealed class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Time;
            public float Rate;
            public bool Cancelled;
        }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static readonly List<Timer> s_Timers = new List<Timer>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Resume(co);
            return co;
        }

        // Runs the routine up to its next wait; nested routines (and CustomYieldInstructions) run in place.
        static void Resume(Coroutine co)
        {
            co.m_Wait = null;
            while (!co.m_Stopped)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Stopped = true;
                    return;
                }
                if (co.m_Stopped)
                    return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count > 0)
                        continue;
                    co.m_Done = true;
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                    co.m_ResumeAt = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.m_Wait is WaitForEndOfFrame || Time.frameCount <= co.m_WaitFrame)
                return false;
            switch (co.m_Wait)
            {
                case WaitForSeconds _: return Time.s_Time >= co.m_ResumeAt;
                case Coroutine c: return c.m_Done || c.m_Stopped;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // The normal pass after Update, or the WaitForEndOfFrame pass.
        internal static void Run(bool endOfFrame)
        {
            Coroutine[] batch = s_Running.ToArray();
            foreach (Coroutine co in batch)
                if (!co.m_Done && !co.m_Stopped && (endOfFrame ? co.m_Wait is WaitForEndOfFrame : Ready(co)))
                    Resume(co);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running)
                if (co.m_Owner == owner)
                    co.m_Stopped = true;
        }

        internal static void StopFor(GameObject go)
        {
            foreach (Coroutine co in s_Running)
                if (co.m_Owner.m_GameObject == go)
                    co.m_Stopped = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Timers.Add(new Timer { Owner = owner, Method = method, Time = UnityEngine.Time.s_Time + time, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            foreach (Timer t in s_Timers)
                if (t.Owner == owner)
                    t.Cancelled = true;
        }

        internal static void RunInvokes()
        {
            foreach (Timer t in s_Timers.ToArray())
            {
                if (t.Cancelled || t.Time > UnityEngine.Time.s_Time)
                    continue;
                t.Time += t.Rate;
                var m = Engine.FindMethod(t.Owner.GetType(), t.Method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + t.Owner.GetType().Name + "." + t.Method + " couldn't be called.");
                else
                    Engine.Invoke(t.Owner, m);
            }
        }

        internal static void Compact()
        {
            s_Running.RemoveAll(co => co.m_Done || co.m_Stopped);
            s_Timers.RemoveAll(t => t.Cancelled);
        }

        internal static void Clear()
        {
            s_Running.Clear();
            s_Timers.Clear();
        }
    }
}
