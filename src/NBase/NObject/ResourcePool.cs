/*
 * Keeps instantiated game-object resources pooled per asset so a later request for the same asset
 * can reuse one instead of loading it again. Enqueue files a resource both under its asset and in
 * one shared expiry queue, and Dequeue pulls a live entry for an asset and moves it to an
 * activation queue. Each frame the pool's Component first activates or re-pools what Dequeue
 * handed out, then unloads entries that have sat pooled for 3000 ms or more. Both queues hold the
 * same resource objects. The Pooling and PoolingAsset flags tell each queue which of its entries
 * are still valid.
 */
using System.Collections.Generic;
using NBase.NObject.NFlyweight;
using UnityEngine;
using System.Collections;

namespace NBase.NObject
{
    public class ResourcePool
    {

        public class GameObjectPool : ALogicObject
        {
            /// <summary>
            /// Per-asset reuse queues; an entry whose PoolingAsset was cleared by expiry stays here
            /// until Dequeue skips it.
            /// </summary>
            private Dictionary<Asset, Queue<Resource.GameObject>> assetTree = new Dictionary<Asset, Queue<Resource.GameObject>>();
            /// <summary>
            /// Every pooled resource in the order it was pooled, read by the expiry pass in Update.
            /// </summary>
            private Queue<Resource.GameObject> queue = new Queue<Resource.GameObject>();
            /// <summary>
            /// Resources handed out by Dequeue that still wait for Update to activate them and
            /// raise their load event.
            /// </summary>
            private Queue<Resource.GameObject> activeQueue = new Queue<Resource.GameObject>();

            private class Component : ALogicObjectComponent2<GameObjectPool>
            {
                public override void OnDestroy()
                {
                
                }

                public override void Start()
                {
                
                }

                public override void Update()
                {
                    int tick = System.Environment.TickCount;

                    // A resource flagged DestroyWait between Dequeue and this frame goes straight
                    // back into the pool with the current tick instead of being activated.
                    while (this.LogicObject.activeQueue.Count > 0)
                    {
                        Resource.GameObject resource = this.LogicObject.activeQueue.Dequeue();
                        if (resource.DestroyWait)
                        {
                            resource.InActive(tick);
                            this.LogicObject.Enqueue(resource);
                        }
                        else
                        {
                            resource.Active();

                            resource.LoadSuccessEvent(resource);
                        }
                    }

                    while (this.LogicObject.queue.Count > 0)
                    {
                        Resource.GameObject resource = this.LogicObject.queue.Peek();
                        // Dequeue clears Pooling on reuse, and a null PoolingAsset marks an entry
                        // already unloaded, so such an entry is stale in this timeline and is only
                        // dropped.
                        if (resource.Pooling == false || resource.PoolingAsset == null)
                        {
                            this.LogicObject.queue.Dequeue();
                            continue;
                        }

                        // TickCount is in milliseconds, so an entry pooled at tick 10000 is kept
                        // while tick is below 13000 and unloaded from 13000 on; the loop stops at
                        // the first young entry rather than scanning past it.
                        if (tick - resource.InActiveTick < 3000)
                        {
                            break;
                        }
                        // Clearing PoolingAsset first makes Dequeue skip this resource if it is
                        // still in its asset's queue.
                        resource.PoolingAsset = null;

                        this.LogicObject.queue.Dequeue();
                        resource.Package.State.Unload(resource);
                    }
                }
            }

            public GameObjectPool()
            {
                // Attaching the Component to the root MonoBehaviour's game object is what gives
                // the pool its per-frame Update.
                ALogicObjectComponent2<GameObjectPool>.Combine<Component>(NBase.Static.Instance.RootMonoBehaviour.gameObject, this);
            }
            public void Enqueue(Resource.GameObject resource)
            {
                Queue<Resource.GameObject> q;
                // PoolingAsset is the dictionary key, so it must be set before Enqueue; a null key
                // makes the Dictionary throw.
                if (!this.assetTree.TryGetValue(resource.PoolingAsset, out q))
                {
                    q = new Queue<Resource.GameObject>();
                    this.assetTree.Add(resource.PoolingAsset, q);
                }
				q.Enqueue(resource);
                resource.Pooling = true;
                this.queue.Enqueue(resource);
            }

            public Resource.GameObject Dequeue(Asset assetFlyweight)
            {
                Queue<Resource.GameObject> q;
                if (!this.assetTree.TryGetValue(assetFlyweight, out q))
                {
                    return null;
                }

                // Entries already unloaded by the expiry pass are discarded until a live one is
                // found.
                while (q.Count > 0)
                {
                    Resource.GameObject resource = q.Dequeue();
                    if (resource.PoolingAsset == null)
                    { 
                        continue; 
                    }
                    // Clearing Pooling makes the expiry pass drop this resource when it reaches
                    // it, and clearing DestroyWait lets Update activate it unless it is flagged
                    // again first.
                    resource.Pooling = false;
                    resource.DestroyWait = false;
                    this.activeQueue.Enqueue(resource);
                    return resource;
                }

                // Reached when no live entry remained, so the emptied per-asset queue is removed
                // and null is returned.
                if (q.Count == 0)
                {
		            this.assetTree.Remove(assetFlyweight);
                    return null;
                }

                return null;
            }
        }
        
        
        private GameObjectPool gameObjectPool;

        public GameObjectPool GameObject
        {
            get 
            {
                // Created lazily on first access, one per ResourcePool.
                if (this.gameObjectPool == null)
                {
                    this.gameObjectPool = new GameObjectPool();
                }
                return this.gameObjectPool;    
            }
        }
    }
}
