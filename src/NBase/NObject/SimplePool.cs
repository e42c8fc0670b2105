/*
 * Static per-type object pool: Capture reuses a released instance or creates a new one, and
 * Release returns one while a HashSet keeps the same instance from being queued twice. Each closed
 * type SimplePool<T> has its own queue, set and config. On each Fader.onSceneHidden event the
 * config decides whether the pool is kept, trimmed or emptied. PoolDebug offers flag helpers that
 * log double capture and double release.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NBase.NObject
{
    public class SimplePool<T>
    {
        public class Config
        {
            public enum ActionOnSceneSwitch
            {
                Nothing,
                Trim,
                Clear,
            }

            public int initialCapacity = 16;
            /// <summary>
            /// Clear is the default, so pooled instances are dropped at every scene hide unless
            /// config is changed.
            /// </summary>
            public ActionOnSceneSwitch actionOnSceneSwitch = ActionOnSceneSwitch.Clear;
        }

        public static Queue<T> pool;
        public static Config config;
        public static HashSet<T> hashTree;

        /// <summary>
        /// A static constructor runs once per T on first use, so each closed type subscribes to the
        /// scene-hidden event once.
        /// </summary>
        static SimplePool()
        {
            pool = new Queue<T>();
            config = new Config();
            hashTree = new HashSet<T>();
            Fader.onSceneHidden += OnSceneHidden;
        }

        public static void OnSceneHidden()
        {
            switch ( config.actionOnSceneSwitch )
            {
                case Config.ActionOnSceneSwitch.Nothing:
                    break;
                case Config.ActionOnSceneSwitch.Trim:
                {
                    // Copying into a queue sized to the current count drops spare capacity while
                    // keeping every pooled instance.
                    Queue<T> temp = new Queue<T>(pool.Count);

                    while ( pool.Count > 0 )
                    {
                        temp.Enqueue(pool.Dequeue());
                    }

                    pool = temp;
                    hashTree.TrimExcess();
                }
                    break;
                case Config.ActionOnSceneSwitch.Clear:
                    // Discards every instance and starts again at initialCapacity, 16 by default.
                    pool = new Queue<T>(config.initialCapacity);
                    hashTree = new HashSet<T>();
                    break;
            }
        }

        public static T Capture()
        {
            if ( 0 < pool.Count )
            {
                T instance = pool.Dequeue();
                hashTree.Remove(instance);
                return instance;
            }

            // With nothing pooled, a new instance is built through T's parameterless constructor.
            return Activator.CreateInstance<T>();
        }

        public static void Release(T instance)
        {
            if ( instance == null )
            {
                return;
            }

            // A second Release of an instance already pooled is ignored.
            if ( hashTree.Contains(instance) )
            {
                return;
            }

            hashTree.Add(instance);
            pool.Enqueue(instance);
        }
    }

    public static class PoolDebug
    {
        public static void OnCapture(ref bool isAlive)
        {
            // Logs an error when the flag shows the object is already captured, then marks it
            // captured; OnRelease mirrors this with a warning.
            if ( isAlive == true )
            {
                UnityEngine.Debug.LogError("[" + UnityEngine.Time.frameCount + "] Already captured object.");
            }

            isAlive = true;
        }

        public static void OnRelease(ref bool isAlive)
        {
            if ( isAlive == false )
            {
                UnityEngine.Debug.LogWarning("[" + UnityEngine.Time.frameCount + "] Already released object.");
            }

            isAlive = false;
        }
    }
}
