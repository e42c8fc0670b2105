// Stands in for the Unity engine: Coroutine and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal string m_MethodName;
        internal bool m_Done;
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_WaitFrame;
        internal int m_WaitPhase;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();
        private bool m_Pending;
        private int m_Frame;
        private Action<AsyncOperation> m_Completed;

        public bool isDone { get { return !m_Pending; } }

        /// <summary>
        /// Jumps from 0 to 1 when the operation finishes, where Unity reports intermediate progress
        /// while loading.
        /// </summary>
        public float progress { get { return m_Pending ? 0f : 1f; } }

        /// <summary>
        /// Only stored: FinishPending completes operations in the order they began, whereas Unity
        /// uses priority to order pending async operations.
        /// </summary>
        public int priority { get; set; }

        // As in Unity: raised by the player loop once the operation has finished, in a later frame than
        // the one that started it; a handler added to a finished operation is called at once.
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_Pending)
                {
                    m_Completed += value;
                }
                else
                {
                    value(this);
                }
            }
            remove { m_Completed -= value; }
        }

        // An operation that finishes in the next frame (Resources.LoadAsync).
        internal void Begin()
        {
            m_Pending = true;
            m_Frame = Time.frameCount;
            s_Pending.Add(this);
        }

        internal static void FinishPending()
        {
            foreach (AsyncOperation op in s_Pending.ToArray())
            {
                if (op.m_Frame < Time.frameCount)
                {
                    s_Pending.Remove(op);
                    op.m_Pending = false;
                    Action<AsyncOperation> completed = op.m_Completed;
                    op.m_Completed = null;
                    try
                    {
                        completed?.Invoke(op);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
