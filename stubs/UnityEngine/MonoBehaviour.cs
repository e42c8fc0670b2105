// Stands in for the Unity engine: MonoBehaviour (life cycle flags, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Runs a component's life cycle and timed work through FrameLoop. Activated sends Awake once,
    /// only while the object is in the scene and active, then OnEnable if the component is enabled,
    /// and m_OnEnableCalled pairs each OnEnable with one OnDisable from Deactivated. Coroutines and
    /// Invoke calls are registered with and stopped through FrameLoop, keyed by this component.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_OnEnableCalled;

        internal void Activated()
        {
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.m_InScene || !m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                FrameLoop.Register(this);
                FrameLoop.Send(this, "Awake");
                if (m_Destroyed || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                FrameLoop.Send(this, "OnEnable");
            }
        }

        internal void Deactivated()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                FrameLoop.Send(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if ((object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return FrameLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = FrameLoop.Call(this, methodName, value, value != null) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            Coroutine c = StartCoroutine(routine);
            if (c != null)
            {
                c.m_MethodName = methodName;
            }
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            FrameLoop.StopCoroutines(this, c => c.m_Routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            FrameLoop.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            FrameLoop.StopCoroutines(this, c => c.m_MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            FrameLoop.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            FrameLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            FrameLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            FrameLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            FrameLoop.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
