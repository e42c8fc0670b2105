/*
 * Hands out Resource2 objects for a named image and reuses GameObjects through a per-name
 * GameObjectPool kept in Static.GameObjectPoolTree. Create returns at once when the pool supplies
 * an object. Otherwise it queues the resource by priority and runs NUpdater.Resource to process
 * the queue. Destroy pushes the object back into the pool the resource was built with, so a later
 * Create for the same name can reuse it.
 */
namespace NBase.NProcess
{
    using NBase.NObject;
    using NBase.NObject.NPrivate;
    using NBase.NProcess;
    using UnityEngine;

    public static class ResourceFactory
    {
        public static Resource2 Create(object pair, string imageName, Resource2.LoadComplete eventer, bool highPriority, int expireTick = 0)
        {
            long tick = 0L;
            GameObjectPool gameObjectPool;
            GameObject prefab = null;
            // The pool for a name is created on its first request and stays in the tree for later
            // requests with that name.
            if (NBase.NObject.NPrivate.Static.GameObjectPoolTree.TryGetValue(imageName, out gameObjectPool))
            {
                prefab = gameObjectPool.Pop();
            }
            else
            {
                gameObjectPool = new GameObjectPool();
                NBase.NObject.NPrivate.Static.GameObjectPoolTree.Add(imageName, gameObjectPool);
            }
            Resource2 resource = new Resource2(gameObjectPool, pair, imageName, eventer, tick, expireTick);
            resource.GameObject = prefab;
            // The resource is ready as soon as the pool supplies an object, so only requests that
            // get nothing from the pool go into a load queue.
            if (null != resource.GameObject)
            {
                return resource;
            }
            // High-priority requests go to a separate queue from normal ones.
            if (highPriority)
            {
                NBase.NObject.NPrivate.Static.HighPriorityResourceQueue.Enqueue(resource);
            }
            else
            {
                NBase.NObject.NPrivate.Static.ResourceQueue.Enqueue(resource);
            }
            NUpdater.Resource.Update();
            return resource;
        }

        public static void Destroy(Resource2 resource)
        {
            // Pair is cleared in every case. A resource that never got an object has nothing to
            // push back to the pool.
            resource.Pair = null;
            if (null != resource.GameObject)
            {
                GameObjectPool gameObjectPool = resource.GameObjectPool;
                gameObjectPool.Push(resource.GameObject);
                resource.GameObject = null;
            }
        }
    }
}
