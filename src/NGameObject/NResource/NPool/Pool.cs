/*
 * Keeps inactive SmartGameObject wrappers, grouped by integer id, for reuse. Return parks managed
 * wrappers in the list for their id, deactivates and reparents them, and stamps the time; it
 * destroys unmanaged wrappers at once. Request takes the first inactive wrapper for an id out of
 * its list, activates it and counts the reuse, or returns null. Update must run every frame: every
 * five seconds of frame time, it destroys wrappers idle for more than sixty seconds and drops id
 * lists that become empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NGameObject.NResource.NPool
{
    public class Pool
    {
        private float accumTime = 0;
        private float garbageCheckTime = 5.0f;
        private float objectLifeTime = 60.0f;
        private List<int> listRemove = new List<int>();
        private Dictionary<int, List<SmartGameObject>> tree = new Dictionary<int, List<SmartGameObject>>();

        public void Update()
        {
            // The check runs before the increment, so the sweep happens on the frame after the
            // total reaches garbageCheckTime, and the reset throws away any time beyond it.
            if (accumTime >= garbageCheckTime)
            {
                ClearGarbage();
                accumTime = 0;
            }

            accumTime += Time.deltaTime;
        }

        public SmartGameObject Request(int id)
        {
            return Find(id);
        }

        private SmartGameObject Find(int id)
        {
            List<SmartGameObject> smartObjects = null;
            tree.TryGetValue(id, out smartObjects);

            if (smartObjects != null)
            {
                if (smartObjects.Count > 0)
                {
                    // Removing from the list inside this foreach only works because the method
                    // returns straight away, so the enumerator never advances again.
                    foreach (var smartObject in smartObjects)
                    {
                        if (smartObject.isActive == false)
                        {
                            // A wrapper that has been handed out leaves the pool and comes back
                            // only through Return.
                            smartObjects.Remove(smartObject);
                            smartObject.usedCount++;
                            smartObject.SetActive(true);
                            return smartObject;
                        }
                    }
                }
            }

            return null;
        }

        public void Return(SmartGameObject _sGameObject, Transform parent)
        {
            if (_sGameObject == null)
                return;

            if (_sGameObject.isManaged)
            {
                AddPool(_sGameObject);
                _sGameObject.SetActive(false);
                _sGameObject.SetParent(parent);

                // ClearGarbage compares this stamp with Time.time, so idle age is measured in
                // scaled game time.
                _sGameObject.notusedBeginTime = Time.time;
            }
            else
            {
                Destroy(_sGameObject);
            }
        }

        /// <summary>
        /// Duplicates are not checked, so returning the same wrapper twice puts it into the list
        /// twice.
        /// </summary>
        private void AddPool(SmartGameObject _smartGameObject)
        {
            if (tree.ContainsKey(_smartGameObject.id))
            {
                tree[_smartGameObject.id].Add(_smartGameObject);
            }
            else
            {
                List<SmartGameObject> smartGameObjectList = new List<SmartGameObject>();
                smartGameObjectList.Add(_smartGameObject);
                tree.Add(_smartGameObject.id, smartGameObjectList);
            }
        }

        private void ClearGarbage()
        {
            foreach (KeyValuePair<int, List<SmartGameObject>> node in tree)
            {
                List<SmartGameObject> smartGameObjectList = node.Value;
                // Walking backward lets RemoveAt shift only entries that have already been
                // visited.
                for (int i = smartGameObjectList.Count - 1; i >= 0; i--)
                {
                    // Example: a wrapper returned at Time.time 10 is destroyed by the first sweep
                    // after Time.time passes 70.
                    if (false == smartGameObjectList[i].isActive && (Time.time - smartGameObjectList[i].notusedBeginTime) > objectLifeTime)
                    {
                        Destroy(smartGameObjectList[i]);
                        smartGameObjectList.RemoveAt(i);
                    }
                }

                // Keys are collected first, because removing from the dictionary during this
                // foreach would throw InvalidOperationException.
                if (smartGameObjectList.Count <= 0)
                    listRemove.Add(node.Key);
            }

            foreach (int key in listRemove)
            {
                tree.Remove(key);
            }

            listRemove.Clear();
        }

        private void Destroy(SmartGameObject sGameObject)
        {
            sGameObject.SetParent(null);
            sGameObject.Destroy();
            // This clears only the local parameter; callers still hold references to the destroyed
            // wrapper.
            sGameObject = null;
        }

        /// <summary>
        /// Destroys every pooled wrapper whatever its idle time. Wrappers currently handed out are
        /// not in the tree, so they are left alone.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<int, List<SmartGameObject>> node in tree)
            {
                foreach (SmartGameObject smartGameObject in node.Value)
                {
                    Destroy(smartGameObject);
                }
                node.Value.Clear();
            }

            tree.Clear();
        }
    }
}
