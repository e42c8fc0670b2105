// Stands in for the Unity engine: the player loop (life cycle messages, coroutines, Invoke, Destroy, Time, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        private const int PhaseStart = 0;
        private const int PhaseFixed = 1;
        private const int PhaseUpdate = 2;
        private const int PhaseEndOfFrame = 3;
        /// <summary>
        /// Unity limits catch-up through Time.maximumDeltaTime, not a step count. Here, after ten
        /// fixed steps in one frame, the remaining backlog is dropped by the reset after the
        /// fixed-step loop.
        /// </summary>
        private const int MaxFixedStepsPerFrame = 10;

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
            public float Rate;
        }

        private sealed class DestroyEntry
        {
            public Object Target;
            public float At;
        }

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        private static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();
        private static int s_Phase;
        private static int s_FixedStep;
        private static float s_NextFixedTime;
        private static bool s_QuitSent;

        public static bool QuitRequested { get; internal set; }

        public static void RunFrame()
        {
            s_Phase = PhaseStart;
            for (int i = 0; i < s_Behaviours.Count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (!mb.m_Started && IsLive(mb))
                {
                    mb.m_Started = true;
                    IEnumerator routine = Call(mb, "Start", null, false) as IEnumerator;
                    if (routine != null && IsLive(mb))
                    {
                        StartCoroutine(mb, routine, null);
                    }
                }
            }

            s_Phase = PhaseFixed;
            int steps = 0;
            while (s_NextFixedTime <= Time.s_Time && Time.fixedDeltaTime > 0f && steps < MaxFixedStepsPerFrame)
            {
                steps++;
                s_FixedStep++;
                Time.s_FixedTime = s_NextFixedTime;
                Time.s_InFixedStep = true;
                try
                {
                    SendToStarted("FixedUpdate");
                    ResumeCoroutines(PhaseFixed);
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
                s_NextFixedTime += Time.fixedDeltaTime;
            }
            if (steps == MaxFixedStepsPerFrame && s_NextFixedTime <= Time.s_Time)
            {
                s_NextFixedTime = Time.s_Time + Time.fixedDeltaTime;
            }
            Collider.SendTriggers();

            s_Phase = PhaseUpdate;
            AsyncOperation.FinishPending();
            SendToStarted("Update");
            ResumeCoroutines(PhaseUpdate);
            RunInvokes();
            Animation.SendEvents();
            SendToStarted("LateUpdate");
            FlushDestroys();

            s_Phase = PhaseEndOfFrame;
            ResumeCoroutines(PhaseEndOfFrame);
            if (QuitRequested && !s_QuitSent)
            {
                s_QuitSent = true;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Destroyed)
                    {
                        Call(mb, "OnApplicationQuit", null, false);
                    }
                }
            }
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            Input.EndFrame();

            float step = Time.FrameStep * Time.timeScale;
            Time.s_DeltaTime = step;
            Time.s_Time += step;
            Time.s_UnscaledTime += Time.FrameStep;
            Time.s_FrameCount++;
        }

        private static bool IsLive(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Enabled && (object)mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy;
        }

        private static void SendToStarted(string message)
        {
            for (int i = 0; i < s_Behaviours.Count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (mb.m_Started && IsLive(mb) && FindMessage(mb.GetType(), message, false) != null)
                {
                    Call(mb, message, null, false);
                }
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        internal static void Send(Object target, string message)
        {
            Call(target, message, null, false);
        }

        internal static MethodInfo FindMessage(Type type, string name, bool hasArg)
        {
            string key = type.AssemblyQualifiedName + ":" + name + (hasArg ? ":1" : ":0");
            MethodInfo found;
            if (s_Messages.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo withoutArg = null;
            MethodInfo withArg = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && (withoutArg == null || withArg == null); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.ContainsGenericParameters)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == 0 && withoutArg == null)
                    {
                        withoutArg = m;
                    }
                    else if (count == 1 && withArg == null)
                    {
                        withArg = m;
                    }
                }
            }
            found = hasArg ? withArg ?? withoutArg : withoutArg;
            s_Messages[key] = found;
            return found;
        }

        internal static object Call(Object target, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMessage(target.GetType(), name, hasArg);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": " + e.Message);
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine);
            c.m_MethodName = methodName;
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            for (int i = s_Coroutines.Count - 1; i >= 0; i--)
            {
                Coroutine c = s_Coroutines[i];
                if (c.m_Owner == (object)owner && match(c))
                {
                    c.m_Done = true;
                    s_Coroutines.RemoveAt(i);
                }
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0)
                {
                    Finish(c);
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.m_Owner);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_Wait = yielded;
                c.m_WaitFrame = yielded is WaitForFixedUpdate ? s_FixedStep : Time.s_FrameCount;
                c.m_WaitPhase = s_Phase;
                WaitForSeconds seconds = yielded as WaitForSeconds;
                c.m_WaitUntil = seconds != null ? Time.time + seconds.m_Seconds : 0f;
                return;
            }
        }

        private static bool IsReady(Coroutine c, int phase)
        {
            object wait = c.m_Wait;
            if (wait is WaitForFixedUpdate)
            {
                return phase == PhaseFixed && s_FixedStep > c.m_WaitFrame;
            }
            if (wait is WaitForEndOfFrame)
            {
                return phase == PhaseEndOfFrame && (Time.s_FrameCount > c.m_WaitFrame || c.m_WaitPhase < PhaseEndOfFrame);
            }
            if (phase != PhaseUpdate || Time.s_FrameCount <= c.m_WaitFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.s_Time >= c.m_WaitUntil;
            }
            Coroutine awaited = wait as Coroutine;
            return awaited == null || awaited.m_Done;
        }

        private static void ResumeCoroutines(int phase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done)
                {
                    continue;
                }
                if (c.m_Owner.m_Destroyed)
                {
                    Finish(c);
                    continue;
                }
                if (IsReady(c, phase))
                {
                    Step(c);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Method = method;
            e.At = Time.s_Time + time;
            e.Rate = rate;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (Time.s_Time < e.At)
                {
                    continue;
                }
                if (e.Rate < 0f)
                {
                    s_Invokes.Remove(e);
                }
                else
                {
                    e.At += e.Rate;
                }
                if (FindMessage(e.Owner.GetType(), e.Method, false) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Call(e.Owner, e.Method, null, false);
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            DestroyEntry e = new DestroyEntry();
            e.Target = target;
            e.At = Time.s_Time + delay;
            s_Destroys.Add(e);
        }

        private static void FlushDestroys()
        {
            foreach (DestroyEntry e in s_Destroys.ToArray())
            {
                if (e.At <= Time.s_Time)
                {
                    s_Destroys.Remove(e);
                    if (!e.Target.m_Destroyed)
                    {
                        e.Target.DestroyNow();
                    }
                }
            }
        }
    }
}
