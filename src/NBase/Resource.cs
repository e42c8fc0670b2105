/*
 * Turns queued resource requests into game objects and delivers them through each request's
 * Eventer callback. Update empties the completion list and drains the high-priority queue before
 * the normal one. It then fires Eventer for each resource completed in that pass. Objects come
 * from the request's pool when one is available, otherwise from Resources. The asynchronous path
 * loads at most one resource at a time and resumes draining from Callback when that load finishes.
 */
using NBase.NObject;
using UnityEngine;
using System.Collections.Generic;


namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            public static class Resource
            {
                /// <summary>
                /// Resource whose asynchronous load is in progress; while it is set, AsyncUpdate
                /// starts nothing.
                /// </summary>
                static Resource2 loadingResource = null;
                /// <summary>
                /// Resources completed in the current pass. Update and Callback each clear it
                /// before their pass.
                /// </summary>
                static List<Resource2> loadCompleteList = new List<Resource2>();

                /// <summary>
                /// Drains both queues fully in one call. Each resource gets a pooled object, or
                /// else a blocking Resources.Load followed by Instantiate.
                /// </summary>
                static void SyncUpdate()
                {
                    long currentTick = 0;
                    while (NObject.NPrivate.Static.HighPriorityResourceQueue.Count > 0)
                    {
                        Resource2 resource = NObject.NPrivate.Static.HighPriorityResourceQueue.Dequeue();

                        if (resource.ExpireTimeLength > 0)
                        {
                            if (currentTick > resource.RegistTick + resource.ExpireTimeLength)
                            {
                                continue;
                            }
                        }

                        // A pooled object completes in this pass without any loading.
                        resource.GameObject = resource.GameObjectPool.Pop();
                        if (null != resource.GameObject)
                        {
                            loadCompleteList.Add(resource);
                        }
                        else
                        {
                            var tempObj = Resources.Load(resource.ImageName, typeof(GameObject));
                            resource.GameObject = Object.Instantiate(tempObj) as GameObject;
                            loadCompleteList.Add(resource);
                        }
                    }

                    while (NObject.NPrivate.Static.ResourceQueue.Count > 0)
                    {
                        Resource2 resource = NObject.NPrivate.Static.ResourceQueue.Dequeue();

                        if (resource.ExpireTimeLength > 0)
                        {
                            if (currentTick > resource.RegistTick + resource.ExpireTimeLength)
                            {
                                continue;
                            }
                        }

                        resource.GameObject = resource.GameObjectPool.Pop();
                        if (null != resource.GameObject)
                        {
                            loadCompleteList.Add(resource);
                        }
                        else
                        {
                            var tempObj = Resources.Load(resource.ImageName, typeof(GameObject));
                            resource.GameObject = Object.Instantiate(tempObj) as GameObject;
                            loadCompleteList.Add(resource);
                        }
                    }
                }

                static void AsyncUpdate()
                {
                    if (null != loadingResource)
                    {
                        return;
                    }

                    long currentTick = 0;
                    while (NObject.NPrivate.Static.HighPriorityResourceQueue.Count > 0)
                    {
                        Resource2 resource = NObject.NPrivate.Static.HighPriorityResourceQueue.Dequeue();

                        if (resource.ExpireTimeLength > 0)
                        {
                            if (currentTick > resource.RegistTick + resource.ExpireTimeLength)
                            {
                                continue;
                            }
                        }

                        if (resource.Pair == null)
                            continue;
                        resource.GameObject = resource.GameObjectPool.Pop();
                        if (null != resource.GameObject)
                        {
                            loadCompleteList.Add(resource);
                        }
                        else
                        {
                            // The first resource that needs loading stops the loop, and the rest
                            // stay queued for the next pass. For example, with A pooled and B not
                            // pooled ahead of C, A completes now, B starts loading and C waits.
                            StartLoad(resource);
                            break;
                        }
                    }

                    // Set when the loop above started a load, which leaves the normal queue
                    // untouched until that load finishes.
                    if (null != loadingResource)
                    {
                        return;
                    }

                    while (NObject.NPrivate.Static.ResourceQueue.Count > 0)
                    {
                        Resource2 resource = NObject.NPrivate.Static.ResourceQueue.Dequeue();

                        if (resource.ExpireTimeLength > 0)
                        {
                            if (currentTick > resource.RegistTick + resource.ExpireTimeLength)
                            {
                                continue;
                            }
                        }
                        if (resource.Pair == null)
                            continue;
                        resource.GameObject = resource.GameObjectPool.Pop();
                        if (null != resource.GameObject)
                        {
                            loadCompleteList.Add(resource);
                        }
                        else
                        {
                            StartLoad(resource);
                            break;
                        }
                    }
                }

                static void StartLoad(Resource2 resource)
                {
                    loadingResource = resource;
                    // Loads through Resources.LoadAsync using ImageName. On completion the asset
                    // is instantiated and Callback continues the queue.
                    ResourceRequest request = Resources.LoadAsync(resource.ImageName, typeof(GameObject));
                    request.completed += op =>
                    {
                        resource.GameObject = Object.Instantiate(request.asset) as GameObject;
                        Callback();
                    };
                }

                static void update()
                {
                    // The local flag is true, so update runs the asynchronous path.
                    bool _asyncResource = true;
                    if (_asyncResource == true)
                    {
                        AsyncUpdate();
                    }
                    else
                    {
                        SyncUpdate();
                    }
                }

                public static void Update()
                {
                    loadCompleteList.Clear();

                    update();

                    // Each resource's Eventer must be set, because it is invoked without a check.
                    foreach (Resource2 resource in loadCompleteList)
                    {
                        Resource2.LoadComplete load = resource.Eventer;
                        load(resource);
                    }
                }

                static void Callback()
                {
                    loadCompleteList.Clear();

                    // If the requester's Pair was cleared during the load, the new object goes
                    // back to its pool and is unlinked instead of being delivered.
                    if (loadingResource.Pair != null)
                    {
                        loadCompleteList.Add(loadingResource);
                    }
                    else
                    {
                        NObject.NPrivate.GameObjectPool pool = loadingResource.GameObjectPool;
                        pool.Push(loadingResource.GameObject);
                        loadingResource.GameObject = null;
                    }

                    // Clearing loadingResource before update lets the next pass start another
                    // load.
                    loadingResource = null;

                    // Callback runs its own pass and fires its own completions, separately from
                    // Update.
                    update();

                    foreach (Resource2 resource in loadCompleteList)
                    {
                        Resource2.LoadComplete load = resource.Eventer;
                        load(resource);
                    }
                }
            }
        }
    }
}
