using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Stack of open controls that take the back key away from the back-button stack: while the
    /// topmost one is alive and active, the back key does nothing; stale entries are popped.
    /// </summary>
    public static class StackControl
    {
        static Stack<MonoBehaviour> stack = new Stack<MonoBehaviour>();

        public static void Push(MonoBehaviour control)
        {
            stack.Push(control);
        }

        public static MonoBehaviour Pop()
        {
            return stack.Pop();
        }

        /// <summary>
        /// Topmost entry first.
        /// </summary>
        public static MonoBehaviour[] ToArray()
        {
            return stack.ToArray();
        }
    }
}
