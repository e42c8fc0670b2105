/*
 * Throttles per-frame work. LazyUpdater.Update opens an update window at most once per
 * UpdateInterval seconds of game time, and MonoUpdater runs its registered update and late-update
 * callbacks only when that window is open. All state is static and shared. Removals are queued and
 * applied after each list runs, so a callback can unregister itself without breaking the walk, and
 * entries whose GameObject has been destroyed are dropped during the walk.
 */
using UnityEngine;

using System.Collections.Generic;
using System;


namespace NBase
{
    namespace NProcess
    {
        public class LazyUpdater
        {
            /// <summary>
            /// Earliest Time.time at which the next pass may run; MinValue lets the first call
            /// through.
            /// </summary>
            private static float nextNormalUpdateTime = float.MinValue;
            /// <summary>
            /// Minimum gap in seconds between passes; it is public, so it can be changed at run
            /// time.
            /// </summary>
            public static float UpdateInterval = 0.033333335f;
            private static bool updatable = true;
            public static bool Updatable
            {
                get { return updatable; }
            }


            private static int enteringCount;
            private static int skipCount;

            private static int wholeUpdatedCount;

            /// <summary>
            /// Clears Updatable on every call and sets it again only once the interval has passed.
            /// For example, a pass at time 2.0 with an interval of 0.05 blocks calls until 2.05,
            /// and calls before then only raise skipCount.
            /// </summary>
            public static void Update()
            {
                ++enteringCount;
                updatable = false;
                if (Time.time < nextNormalUpdateTime)
                {
                    ++skipCount;
                    return;
                }
                nextNormalUpdateTime = Time.time + UpdateInterval;

                UpdatableFrame = Time.frameCount;
                updatable = true;
                // About every hundred passes, logs skipped calls against total calls. Both
                // counters reset on every pass, so the logged figures cover only the calls since
                // the previous pass.
                if (100 < wholeUpdatedCount)
                {
                    Debug.Log("skipped " + skipCount + "/" + enteringCount);
                    wholeUpdatedCount = 0;
                }

                skipCount = 0;
                enteringCount = 0;

                ++wholeUpdatedCount;
            }

            static int UpdatableFrame;
        }

        public class MonoUpdater
        {
            class Entity
            {
                public GameObject go;
                public Action action;
            }

            private static LinkedList<Entity> updateList = new LinkedList<Entity>();
            private static LinkedList<Entity> lateUpdateList = new LinkedList<Entity>();

            /// <summary>
            /// One map covers both lists, so a delegate can be registered only once in all, and a
            /// second add of the same delegate is ignored.
            /// </summary>
            private static Dictionary<Action, LinkedListNode<Entity>> updatorMap = new Dictionary<Action, LinkedListNode<Entity>>();
            public static void AddUpdater(GameObject go, Action updater)
            {
                if (updatorMap.ContainsKey(updater)) { return; }

                Entity e = new Entity();
                e.go = go;
                e.action = updater;
                LinkedListNode<Entity> node = updateList.AddLast(e);
                updatorMap.Add(updater, node);
            }

            public static void AddLateUpdater(GameObject go, Action lateUpdater)
            {
                if (updatorMap.ContainsKey(lateUpdater)) { return; }

                Entity e = new Entity();
                e.go = go;
                e.action = lateUpdater;
                LinkedListNode<Entity> node = lateUpdateList.AddLast(e);
                updatorMap.Add(lateUpdater, node);
            }

            /// <summary>
            /// Removals wait until the end of Update or LateUpdate, so removing inside a running
            /// callback does not disturb the walk.
            /// </summary>
            private static LinkedList<Action> removeUpdaterList = new LinkedList<Action>();
            private static LinkedList<Action> removeLateUpdaterList = new LinkedList<Action>();
            public static void RemoveUpdater(Action updater)
            {
                removeUpdaterList.AddLast(updater);
            }

            public static void RemoveLateUpdater(Action updater)
            {
                removeLateUpdaterList.AddLast(updater);
            }

            /// <summary>
            /// The remove queue is processed even on frames when the list itself does not run.
            /// </summary>
            public static void Update()
            {
                if (LazyUpdater.Updatable)
                    update(updateList);
                removeUpdaters(removeUpdaterList);
            }

            public static void LateUpdate()
            {
                if (LazyUpdater.Updatable)
                    update(lateUpdateList);
                removeUpdaters(removeLateUpdaterList);
            }

            private static void update(LinkedList<Entity> updaterList)
            {
                LinkedListNode<Entity> node = updaterList.First;
                while (null != node)
                {
                    // Unity reports a destroyed GameObject as null, so its entry is unlinked here.
                    if (null == node.Value.go)
                    {
                        LinkedListNode<Entity> temp = node.Next;
                        updaterList.Remove(node);
                        node = temp;
                    }
                    else
                    {
                        Action action = node.Value.action;
                        // An exception is logged, and the remaining callbacks still run.
                        try
                        {
                            action();
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogError(e.ToString());
                        }
                        node = node.Next;
                    }
                }
            }


            /// <summary>
            /// Unknown actions are skipped. node.List is null when the entry was already unlinked,
            /// and because the map spans both lists, either queue can remove from either list.
            /// </summary>
            private static void removeUpdaters(LinkedList<Action> removeList)
            {
                LinkedListNode<Action> iter = removeList.First;
                while (null != iter)
                {
                    LinkedListNode<Entity> node = null;
                    updatorMap.TryGetValue(iter.Value, out node);
                    if (null == node)
                    {
                        iter = iter.Next;
                        continue;
                    }
                    updatorMap.Remove(iter.Value);
                    if (null != node.List)
                        node.List.Remove(node);
                    LinkedListNode<Action> temp = iter.Next;
                    removeList.Remove(iter);
                    iter = temp;
                }

                removeList.Clear();
            }
        }
    }
}
