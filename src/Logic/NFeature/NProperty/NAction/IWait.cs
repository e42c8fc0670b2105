using System;
using System.Collections.Generic;

namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// A step queued in Action.WaitQueue. Steps are pooled per type: create hands back a released
    /// instance when there is one, so Init must set every field; Destroy clears the fields and
    /// destroy returns the instance to its pool. Dispose destroys it.
    /// </summary>
    public abstract class IWait : IDisposable
    {
        public abstract bool IsFutureTick(ulong currentTick);

        public abstract void Destroy();

        public void Dispose()
        {
            Destroy();
        }

        protected static T create<T>() where T : IWait, new()
        {
            if (Pool<T>.Free.Count > 0)
                return Pool<T>.Free.Pop();

            return new T();
        }

        protected void destroy<T>() where T : IWait, new()
        {
            Pool<T>.Free.Push((T)this);
        }

        private static class Pool<T> where T : IWait, new()
        {
            public static readonly Stack<T> Free = new Stack<T>();
        }
    }
}
