/*
 * Moves each asset-bundle package through a state machine: Init, Downloading, then Downloaded or
 * DownloadFailed, then Loading and Loaded. A package's State points at one shared state object
 * from the Static singleton, so the state objects keep no per-package data, and each call on a
 * package goes to its current state. Resources requested before the bundle is open wait in the
 * package's load-wait list and are replayed when it opens. Bundle opening and asset loading run in
 * coroutines on worker components added to the root GameObject, and both take turns through the
 * ResourceLoader.Lock flag.
 */
using NBase.NObject;
using IState = NBase.NObject.Package.IState;
using IResource = NBase.NObject.Package.IResource;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NBase
{
    namespace NProcess
    {
        namespace NPerform
        {
            namespace NPackage
            {
                using Package = NBase.NObject.Package;
                class AsyncState
                {
                    /// <summary>
                    /// Starting state: no download has been requested yet, so resources can be
                    /// neither loaded nor unloaded, and both calls throw.
                    /// </summary>
                    public class Init : IState
                    {
                        public override string Name
                        { get { return "Init"; } }

                        public override bool IsDownloaded() { return false; }

                        /// <summary>
                        /// Nothing is in flight, so the destroy begins and ends in one call;
                        /// Downloaded and DownloadFailed do the same.
                        /// </summary>
                        public override void Destroy(Package package)
                        {
                            package.BeginDestroy();
                            package.EndDestroy();
                        }

                        /// <summary>
                        /// Queues the package with the downloader and switches to Downloading,
                        /// whose OnDownload handles the result.
                        /// </summary>
                        public override void PostDownload(Package package)
                        {
                            NBase.NObject.Static.Instance.Downloader.AddDownload(package);
                            package.State = Static.Instance.Downloading;
                        }

                        public override void AsyncLoad(NBase.NObject.Package.IResource resource)
                        {
                            // Throwing makes a resource request visible if it arrives before
                            // PostDownload has moved the package out of Init.
                            throw new Exception("Wrong State : Init AsyncLoad");
                        }

                        public override void Unload(NBase.NObject.Package.IResource resource)
                        {
                            throw new Exception("Wrong State : Init Unload");
                        }
                    }

                    /// <summary>
                    /// Download in flight. Load and unload requests only edit the load-wait list,
                    /// and OnDownload reads that list when the download ends.
                    /// </summary>
                    public class Downloading : IState
                    {
                        public override string Name
                        { get { return "Downloading"; } }

                        public override bool IsDownloaded() { return false; }

                        /// <summary>
                        /// Only begins the destroy, because the download is still running;
                        /// OnDownload sees DestroyWait and ends it.
                        /// </summary>
                        public override void Destroy(Package package)
                        {
                            package.BeginDestroy();
                        }

                        /// <summary>
                        /// Settles the download in a fixed order: a pending destroy first, then
                        /// failure, then success. For example, success with two resources waiting
                        /// moves the package to Loading and queues it. Success with none waiting
                        /// leaves it Downloaded until the first AsyncLoad.
                        /// </summary>
                        public override void OnDownload(Package package, bool success, string error, bool cancel)
                        {
                            // A destroy begun during the download is finished here, and no
                            // download event fires.
                            if (package.DestroyWait)
                            {
                                package.EndDestroy();
                                return;
                            }
                            // On failure the waiting resources stay in the load-wait list, so a
                            // retry through DownloadFailed.PostDownload can still deliver them.
                            if (false == success)
                            {
                                package.State = Static.Instance.DownloadFailed;

                                // A cancelled download changes state but raises no failure event.
                                if (false == cancel && null != package.DownloadFailureEvent)
                                    package.DownloadFailureEvent(package, error);
                                return;
                            }

                            // Waiting resources mean the bundle must be opened now, under priority
                            // key 1000. The loading worker serves the smallest key first, so this
                            // package runs after anything queued with a lower key.
                            if (0 < package.LoadWaitCount)
                            {
                                package.State = Static.Instance.Loading;
                                Static.Instance.Loading.Load(package, 1000);
                            }
                            else
                                package.State = Static.Instance.Downloaded;

                            // The success event fires after the state change, so handlers already
                            // see Loading or Downloaded; a cancelled download raises no event.
                            if (false == cancel && null != package.DownloadSuccessEvent)
                                package.DownloadSuccessEvent(package);
                        }

                        /// <summary>
                        /// Parked until OnDownload, since nothing can load before the download
                        /// ends.
                        /// </summary>
                        public override void AsyncLoad(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitAdd(resource);
                        }

                        /// <summary>
                        /// A resource removed from the wait list is not replayed when the bundle
                        /// opens.
                        /// </summary>
                        public override void Unload(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitRemove(resource);
                        }
                    }

                    /// <summary>
                    /// Downloaded but not opened. The bundle is opened on the first AsyncLoad, and
                    /// LoadedWorker returns the package here after closing the bundle.
                    /// </summary>
                    public class Downloaded : IState
                    {
                        public override string Name
                        { get { return "Downloaded"; } }

                        /// <summary>
                        /// Not completed, because no bundle is open yet.
                        /// </summary>
                        public override bool IsCompleted() { return false; }

                        public override void Destroy(Package package)
                        {
                            package.BeginDestroy();
                            package.EndDestroy();
                        }

                        /// <summary>
                        /// The resource is parked before the state changes, so the loading worker
                        /// finds it in the wait list once the bundle opens. Later requests see
                        /// Loading and only join the list. This first resource's priority becomes
                        /// the package's queue key.
                        /// </summary>
                        public override void AsyncLoad(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitAdd(resource);
                            resource.Package.State = Static.Instance.Loading;
                            Static.Instance.Loading.Load(resource.Package, resource.Priority);
                        }

                        public override void Unload(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitRemove(resource);
                        }
                    }

                    /// <summary>
                    /// Bundle being opened by LoadingWorker. Requests collect in the wait list and
                    /// are replayed when the state becomes Loaded.
                    /// </summary>
                    public class Loading : IState
                    {
                        public override string Name
                        { get { return "Loading"; } }

                        public override bool IsCompleted() { return false; }

                        /// <summary>
                        /// Only begins the destroy. LoadingWorker checks DestroyWait after the
                        /// bundle opens, unloads the bundle and ends the destroy.
                        /// </summary>
                        public override void Destroy(Package package)
                        {
                            package.BeginDestroy();
                        }

                        public override void AsyncLoad(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitAdd(resource);
                        }

                        public override void Unload(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitRemove(resource);
                        }

                        /// <summary>
                        /// One worker component, created on first use and shared by every package,
                        /// because this state object is a singleton.
                        /// </summary>
                        LoadingWorker worker = null;

                        /// <summary>
                        /// Adds the worker to the root MonoBehaviour's GameObject on the first
                        /// call, then queues the package with the given priority.
                        /// </summary>
                        public void Load(Package package, uint priority)
                        {
                            if (null == worker)
                                worker = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<LoadingWorker>();
                            worker.Load(package, priority);
                        }

                        /// <summary>
                        /// Opens package bundles in order of priority key, smallest first, and
                        /// first-in first-out within a key, under a cap on running coroutines.
                        /// </summary>
                        class LoadingWorker : MonoBehaviour
                        {
                            /// <summary>
                            /// Caps the number of running AsyncRun coroutines. Each coroutine loops
                            /// until an exception ends it, so this is also how many stay alive.
                            /// </summary>
                            const int concurrentMaxCount = 1;
                            int concurrentCount = 0;

                            SortedDictionary<uint, Queue<Package>> packageQueue;



                            /// <summary>
                            /// Example with a cap of 1: the first call sees one key and
                            /// concurrentCount 0, so maxCount is min(1, 1) = 1 and one coroutine
                            /// starts. Later calls get min(n, 0) = 0 and rely on that running
                            /// coroutine to drain the queue.
                            /// </summary>
                            public void Load(Package package, uint priority)
                            {
                                if (null == packageQueue)
                                    packageQueue = new SortedDictionary<uint, Queue<Package>>();
                                Queue<Package> queue;
                                // A queue for each priority key is created on demand.
                                if (false == packageQueue.TryGetValue(priority, out queue))
                                {
                                    queue = new Queue<Package>();
                                    packageQueue.Add(priority, queue);
                                }
                                queue.Enqueue(package);

                                int maxCount = packageQueue.Count;
                                if (maxCount > concurrentMaxCount - concurrentCount) maxCount = concurrentMaxCount - concurrentCount;

                                for (int i = 0; i < maxCount; ++i)
                                {
                                    StartCoroutine(AsyncRun());
                                    ++concurrentCount;
                                }
                            }

                            /// <summary>
                            /// Idles one frame at a time while nothing is queued, otherwise opens
                            /// one package per iteration.
                            /// </summary>
                            IEnumerator AsyncRun()
                            {
                                for (; ; )
                                {
                                    if (null == packageQueue || 0 == packageQueue.Count)
                                    {
                                        yield return null;
                                        continue;
                                    }


                                    SortedDictionary<uint, Queue<Package>>.Enumerator dicIter;
                                    dicIter = packageQueue.GetEnumerator();

                                    // SortedDictionary enumerates keys in ascending order, so this
                                    // is the entry with the smallest key.
                                    if (false == dicIter.MoveNext()) { yield return null; continue; }
                                    uint priority = dicIter.Current.Key;
                                    Queue<Package> firstQueue = dicIter.Current.Value;
                                    Package package = firstQueue.Dequeue();

                                    // Emptied queues are dropped, so the next iteration does not
                                    // pick an empty queue.
                                    if (0 == firstQueue.Count)
                                        packageQueue.Remove(priority);

                                    // Waits for the shared ResourceLoader.Lock and takes it, so
                                    // bundle opening and LoadedWorker's asset reads do not
                                    // overlap. The lock is released as soon as the request
                                    // completes, whether it succeeded or not.
                                    while (NBase.NObject.Static.Instance.ResourceLoader.Lock)
                                        yield return null;
                                    NBase.NObject.Static.Instance.ResourceLoader.Lock = true;

                                    // The package path is relative to Package.rootPath.
                                    AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Package.rootPath + package.Path);
                                    yield return request;

                                    NBase.NObject.Static.Instance.ResourceLoader.Lock = false;

                                    package.AssetBundleBuffer = null;
                                    // The buffer reference above is dropped on both paths. A null
                                    // bundle means the open failed.
                                    AssetBundle assetBundle = request.assetBundle;
                                    if (null == assetBundle)
                                    {
                                        procFailure(package);
                                        continue;
                                    }

                                    package.AssetBundle = assetBundle;

                                    // A Destroy that arrived while the bundle was opening was only
                                    // begun; it is finished here and the bundle is released.
                                    if (package.DestroyWait)
                                    {
                                        assetBundle.Unload(true);
                                        package.AssetBundle = null;
                                        package.EndDestroy();
                                        continue;
                                    }

                                    IState state = package.State;
                                    // A package whose state changed while its bundle was opening
                                    // stops this coroutine with an exception. concurrentCount is
                                    // lowered first, so the next Load call starts a fresh
                                    // coroutine.
                                    if (Static.Instance.Loading != state)
                                    {
                                        --concurrentCount;
                                        throw new Exception(string.Format("Wrong State {0} / OnLoad", state.Name));
                                    }

                                    package.State = Static.Instance.Loaded;

                                    // The state is now Loaded, so each waiting resource goes
                                    // through Loaded.AsyncLoad into LoadedWorker's queue. The wait
                                    // list is cleared only after all of them are handed over.
                                    IEnumerator<IResource> loadItr = package.LoadWaitGetEnumerator();
                                    while (loadItr.MoveNext())
                                    {
                                        package.State.AsyncLoad(loadItr.Current);
                                    }
                                    package.LoadWaitClear();
                                }
                            }

                            /// <summary>
                            /// Returns the package to Downloaded, so a later AsyncLoad tries to
                            /// open the bundle again, and reports the failure to each waiting
                            /// resource. Null entries and resources without a handler are skipped.
                            /// A throwing handler is logged and the loop goes on, so the other
                            /// handlers are still called.
                            /// </summary>
                            static void procFailure(Package package)
                            {
                                package.State = Static.Instance.Downloaded;
                                string exceptionMessage = null;
                                IEnumerator<IResource> loadItr = package.LoadWaitGetEnumerator();
                                while (loadItr.MoveNext())
                                {
                                    IResource resource = loadItr.Current;
                                    if (null == resource)
                                        continue;
                                    if (null != resource.EventResourceLoad)
                                    {
                                        try { resource.EventResourceLoad(resource, false, "AssetBundlLoadFail"); }
                                        catch (Exception e)
                                        {
                                            Swift.Infra.Trace.Exception(e);
                                            if (null == exceptionMessage)
                                                exceptionMessage = string.Empty;
                                            exceptionMessage += resource.Name;
                                            exceptionMessage += e + "\r\n";
                                        }
                                    }
                                }
                                package.LoadWaitClear();
                            }
                        }
                    }

                    /// <summary>
                    /// Bundle open. Resource loads go to LoadedWorker, which closes the bundle and
                    /// returns the package to Downloaded once no resource is loaded or loading.
                    /// </summary>
                    public class Loaded : IState
                    {
                        public override string Name
                        { get { return "Loaded"; } }

                        public override bool IsCompleted() { return true; }

                        /// <summary>
                        /// Shared worker, created on the first AsyncLoad.
                        /// </summary>
                        LoadedWorker worker = null;

                        /// <summary>
                        /// Unity's Unload(true) also destroys objects already loaded from the
                        /// bundle, so the destroy can end at once.
                        /// </summary>
                        public override void Destroy(Package package)
                        {
                            package.BeginDestroy();
                            if (null != package.AssetBundle)
                                package.AssetBundle.Unload(true);
                            package.EndDestroy();
                        }

                        /// <summary>
                        /// The bundle is already open, so a repeated download request does nothing.
                        /// </summary>
                        public override void PostDownload(Package package)
                        {
                        }

                        /// <summary>
                        /// Creates the worker on first use; LoadedWorker.Awake asserts that only
                        /// one exists.
                        /// </summary>
                        public override void AsyncLoad(NBase.NObject.Package.IResource resource)
                        {
                            if (null == worker)
                                worker = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<LoadedWorker>();
                            worker.Load(resource);
                        }

                        /// <summary>
                        /// Stops when LoadedRemove returns false. Otherwise it destroys the
                        /// resource's object unless it is ReadOnly, because ReadOnly resources hold
                        /// the shared bundle asset rather than a copy. It then offers the package
                        /// to TryDestroyWait, which checks the loaded and loading counts itself.
                        /// </summary>
                        public override void Unload(NBase.NObject.Package.IResource resource)
                        {
                            bool empty = resource.Package.LoadedRemove(resource);
                            if (false == empty)
                                return;
                            if (false == resource.ReadOnly && null != resource.UnityObject)
                                UnityEngine.Object.Destroy(resource.UnityObject);
                            worker.TryDestroyWait(resource.Package);
                        }

                        /// <summary>
                        /// Synchronous load by name: from the open bundle when RemoteResource is
                        /// set, otherwise from Resources at a path built from the package URL. For
                        /// example, URL "ui/Main.unity3d" and name "Icon" give "ui/MainText/Icon".
                        /// </summary>
                        public override UnityEngine.Object Load(Package package, string name)
                        {
                            if (NBase.NObject.Static.Instance.RemoteResource)
                            {
                                return package.AssetBundle.LoadAsset(name);
                            }
                            else
                            {
                                string baseURL = package.URL.Replace(".unity3d", "Text/");
                                return Resources.Load(baseURL + name);
                            }
                        }

                        /// <summary>
                        /// Loads assets from open bundles in a coroutine, and unloads the bundles
                        /// of packages that have no loaded or loading resources. The single
                        /// instance is published in This.
                        /// </summary>
                        public class LoadedWorker : MonoBehaviour
                        {
                            const int concurrentMaxCount = 1;

                            /// <summary>
                            /// Packages waiting for Update to unload their bundle; the temp queue
                            /// below is swapped in at the end of each drain.
                            /// </summary>
                            Queue<Package> destroyWaitQueue;
                            Queue<Package> destroyWaitTempQueue;

                            int concurrentCount = 0;

                            /// <summary>
                            /// Pending resources keyed by priority. The field is set to null when
                            /// emptied, and Update and IsIdle treat null as empty.
                            /// </summary>
                            SortedDictionary<uint, Queue<IResource>> resourceQueue;

                            public static LoadedWorker This = null;




                            /// <summary>
                            /// Per-frame item cap used when the version data's MaxLoadPerSec is not
                            /// positive.
                            /// </summary>
                            public static int instantiateMaxCount = 32;

                            /// <summary>
                            /// Only one worker may exist, because IsIdle reads this static
                            /// reference.
                            /// </summary>
                            public void Awake()
                            {
                                Swift.Infra.Trace.Assert(null == This);
                                This = this;
                            }

                            public void OnDestroy()
                            {
                                This = null;
                            }

                            /// <summary>
                            /// Reports idle when no worker exists or both queues are empty. A
                            /// resource already taken by a running coroutine is not counted.
                            /// </summary>
                            public static bool IsIdle()
                            {
                                if (null == This)
                                    return true;
                                if (null != This.destroyWaitQueue && 0 < This.destroyWaitQueue.Count)
                                    return false;
                                if (null != This.resourceQueue && 0 < This.resourceQueue.Count)
                                    return false;
                                return true;
                            }

                            /// <summary>
                            /// Queues the package for unloading only if nothing is loaded or
                            /// loading. Update checks the counts again before unloading, since a
                            /// resource may arrive in between.
                            /// </summary>
                            public void TryDestroyWait(Package package)
                            {
                                if (0 < package.LoadedCount || 0 < package.LoadingCount)
                                    return;

                                if (null == destroyWaitQueue)
                                    destroyWaitQueue = new Queue<Package>();
                                destroyWaitQueue.Enqueue(package);
                            }


                            /// <summary>
                            /// The resource counts as loading from the moment it is queued, which
                            /// keeps TryDestroyWait from queuing its package while the resource
                            /// waits here.
                            /// </summary>
                            public void Load(IResource resource)
                            {
                                resource.Package.LoadingAdd(resource);
                                Queue<IResource> queue;
                                if (null == resourceQueue || false == resourceQueue.TryGetValue(resource.Priority, out queue))
                                {
                                    if (null == resourceQueue)
                                        resourceQueue = new SortedDictionary<uint, Queue<IResource>>();
                                    queue = new Queue<IResource>();
                                    resourceQueue.Add(resource.Priority, queue);
                                }
                                queue.Enqueue(resource);
                            }

                            /// <summary>
                            /// Each frame, starts coroutines up to concurrentMaxCount. Then, unless
                            /// the loader lock is held, it drains the destroy queue.
                            /// </summary>
                            void Update()
                            {
                                int maxCount = (null == resourceQueue) ? 0 : resourceQueue.Count;
                                if (maxCount > concurrentMaxCount - concurrentCount)
                                    maxCount = concurrentMaxCount - concurrentCount;

                                for (int i = 0; i < maxCount; ++i)
                                {
                                    StartCoroutine(AsyncRun());
                                    ++concurrentCount;
                                }

                                if (null != destroyWaitTempQueue)
                                    destroyWaitTempQueue.Clear();

                                // Unloading waits while a bundle open or an asset read holds the
                                // lock. The queue is kept for the next frame.
                                if (NBase.NObject.Static.Instance.ResourceLoader.Lock)
                                    return;


                                if (null != destroyWaitQueue)
                                {
                                    while (0 < destroyWaitQueue.Count)
                                    {
                                        Package package = destroyWaitQueue.Dequeue();
                                        // Skips packages that gained resources after they were
                                        // queued.
                                        if (null == package || 0 < package.LoadedCount || 0 < package.LoadingCount)
                                            continue;

                                        // Each package is cleared inside its own try, so one
                                        // exception does not stop the rest of the queue.
                                        try
                                        {
                                            package.AssetsClear();
                                            
                                            // AssetsClear drops the cached assets first. A bundle
                                            // that is already missing is only noted with a
                                            // breadcrumb.
                                            if (null == package.AssetBundle)
                                            {
                                                Swift.Infra.Trace.Breadcrumb("Unloading ab: already null.");
                                            }

                                            // After unloading, the package goes back to
                                            // Downloaded, so a new AsyncLoad reopens the bundle.
                                            if (null != package.AssetBundle)
                                            {
                                                package.AssetBundle.Unload(true);
                                                package.AssetBundle = null;
                                            }

                                            package.State = Static.Instance.Downloaded;
                                        }
                                        catch (Exception e)
                                        {
                                            Swift.Infra.Trace.Breadcrumb("Unloading ab: has exception.");
                                            Swift.Infra.Trace.Breadcrumb("while loop failed.");
                                            Swift.Infra.Trace.Exception(e);
                                        }
                                    }
                                }

                                // Replaces the drained queue with the temp one and resets the
                                // temp; TryDestroyWait creates a new queue when it next needs one.
                                destroyWaitQueue = destroyWaitTempQueue;
                                destroyWaitTempQueue = null;
                            }



                            /// <summary>
                            /// Loads queued resources one at a time, smallest priority key first,
                            /// and yields a frame whenever the per-frame count is reached. No count
                            /// limit applies while the loading page is shown.
                            /// </summary>
                            IEnumerator AsyncRun()
                            {
                                int instantiated = 0;
                                
                                // The load rate comes from the version data for the configured
                                // version and is read once, when the coroutine starts.
                                ClientLogic.NXml.Version.Data data = ClientLogic.NXml.Version.GetData(new Version(ClientLogic.NXml.Config.Version));
                                int maxLoadPerSec = data.MaxLoadPerSec;
                                for (; ; )
                                {
                                    if (null == resourceQueue || 0 == resourceQueue.Count)
                                    {
                                        yield return null;
                                        continue;
                                    }

                                    bool inLoadingPage = false;
                                    NGameObject.NControl.LoadingPage control = NBase.NObject.Static.Instance.Fader.LoadingControl;
                                    if (null != control && control.IsEnabled())
                                    {
                                        inLoadingPage = true;
                                    }

                                    if (false == inLoadingPage)
                                    {
                                        // The per-frame budget is MaxLoadPerSec times the frame
                                        // time, capped at half of MaxLoadPerSec and raised to at
                                        // least 8. For example, 600 at 60 fps gives 10 per frame
                                        // and 30 at 20 fps; 120 at 60 fps gives 2, which is raised
                                        // to 8.
                                        if (0 < maxLoadPerSec)
                                        {
                                            float framerate = 1.0f / Time.deltaTime;
                                            int availableMaxInst = (int)(maxLoadPerSec / framerate);
                                            if (maxLoadPerSec * 0.5f < availableMaxInst)
                                                availableMaxInst = (int)(maxLoadPerSec * 0.5f);
                                            if (availableMaxInst < 8)
                                                availableMaxInst = 8;
                                            // Reaching the budget resets the count and waits one
                                            // frame before the next item.
                                            if (availableMaxInst <= instantiated)
                                            {
                                                instantiated = 0;
                                                yield return null;
                                            }
                                        }
                                        else
                                            if (instantiateMaxCount <= instantiated)
                                            {
                                                // Without a configured rate, instantiateMaxCount is
                                                // the fixed per-frame cap.
                                                instantiated = 0;
                                                yield return null;
                                            }
                                    }

                                    SortedDictionary<uint, Queue<IResource>>.Enumerator dicIter;
                                    dicIter = resourceQueue.GetEnumerator();
                                    if (false == dicIter.MoveNext()) { yield return null; continue; }
                                    uint priority = dicIter.Current.Key;
                                    Queue<IResource> firstQueue = dicIter.Current.Value;
                                    IResource resource = firstQueue.Dequeue();

                                    // Emptied queues are removed, and an empty dictionary becomes
                                    // null, so Update counts zero pending keys and starts no
                                    // coroutine for it.
                                    if (0 == firstQueue.Count)
                                    {
                                        resourceQueue.Remove(priority);
                                        if (0 == resourceQueue.Count)
                                            resourceQueue = null;
                                    }

                                    IState state = resource.Package.State;
                                    // A resource unloaded while it waited is dropped without
                                    // counting toward the budget, and its package may now unload.
                                    if (resource.DestroyWait)
                                    {
                                        resource.Package.LoadingRemove(resource);
                                        TryDestroyWait(resource.Package);
                                        continue;
                                    }
                                    ++instantiated;

                                    // Single resources load one named asset, cached in the package
                                    // so that later requests for the same name skip the bundle
                                    // read. Other resources take every asset in the bundle.
                                    if (resource.Single)
                                    {
                                        UnityEngine.Object asset;
                                        bool exist = resource.Package.TryGetAsset(resource.Name, out asset);
                                        if (false == exist)
                                        {
                                            // The bundle read holds the shared lock, as bundle
                                            // opening does, and releases it as soon as the request
                                            // completes.
                                            while (NBase.NObject.Static.Instance.ResourceLoader.Lock)
                                                yield return null;
                                            NBase.NObject.Static.Instance.ResourceLoader.Lock = true;

                                            AssetBundleRequest request = resource.Package.AssetBundle.LoadAssetAsync(resource.Name, resource.UnityObjectType);

                                            yield return request;
                                            NBase.NObject.Static.Instance.ResourceLoader.Lock = false;
                                            // A missing asset is reported as "NotExist". The
                                            // resource stops counting as loading, which may let
                                            // the package unload.
                                            if (null == request.asset)
                                            {
                                                Swift.Infra.Trace.Breadcrumb("LoadAsync Fail : " + resource.Package.Path + " / " + resource.Name);
                                                try { resource.EventResourceLoad(resource, false, "NotExist"); }
                                                catch (Exception e)
                                                {
                                                    Swift.Infra.Trace.Breadcrumb("Exception while process " + resource.Package.Path + " / " + resource.Name);
                                                    Swift.Infra.Trace.Exception(e);
                                                }
                                                resource.Package.LoadingRemove(resource);
                                                TryDestroyWait(resource.Package);
                                                continue;
                                            }
                                            // A failure to cache the asset is logged, and loading
                                            // goes on with the asset just read.
                                            try { resource.Package.AddAsset(resource.Name, request.asset); }
                                            catch (Exception e)
                                            {
                                                Swift.Infra.Trace.Breadcrumb("failed to add " + resource.Name);
                                                Swift.Infra.Trace.Exception(e);
                                            }
                                            asset = request.asset;
                                        }

                                        resource.Package.LoadingRemove(resource);

                                        // An unload that arrived during the asynchronous read
                                        // cancels instantiation; the cached asset stays in the
                                        // package.
                                        if (resource.DestroyWait)
                                        {
                                            TryDestroyWait(resource.Package);
                                            continue;
                                        }

                                        // ReadOnly resources share the asset itself. Others get
                                        // their own Instantiate copy, which Loaded.Unload can
                                        // destroy later.
                                        resource.UnityObject = (resource.ReadOnly) ? asset : Instantiate(asset);
                                        resource.Package.LoadedAdd(resource);

                                        // The handler learns of success from whether an object was
                                        // produced. Its exceptions are logged, so the coroutine
                                        // keeps running.
                                        if (null != resource.EventResourceLoad)
                                        {
                                            try
                                            {
                                                if (null == resource.UnityObject)
                                                    resource.EventResourceLoad(resource, false, "LoadFail");
                                                else
                                                    resource.EventResourceLoad(resource, true, string.Empty);
                                            }
                                            catch (Exception e)
                                            {
                                                Swift.Infra.Trace.Breadcrumb("Exception while process " + resource.Package.Path + " / " + resource.Name);
                                                Swift.Infra.Trace.Exception(e);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // LoadAllAssets runs synchronously without taking the
                                        // lock, and this branch reports success to the handler.
                                        resource.UnityObjects = resource.Package.AssetBundle.LoadAllAssets();
                                        resource.Package.LoadingRemove(resource);
                                        resource.Package.LoadedAdd(resource);

                                        try
                                        {
                                            resource.EventResourceLoad(resource, true, string.Empty);
                                        }
                                        catch (Exception e)
                                        {
                                            Swift.Infra.Trace.Breadcrumb(resource.Package.Path + " / " + resource.Name);
                                            Swift.Infra.Trace.Exception(e);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Failed download: completed but not downloaded. Resources wait in the
                    /// load-wait list, PostDownload retries through the downloader, and a later
                    /// successful OnDownload delivers them.
                    /// </summary>
                    public class DownloadFailed : IState
                    {
                        public override string Name
                        { get { return "DownloadFailed"; } }

                        public override bool IsDownloaded() { return false; }

                        public override bool IsCompleted() { return true; }

                        public override void Destroy(Package package)
                        {
                            package.BeginDestroy();
                            package.EndDestroy();
                        }

                        public override void PostDownload(Package package)
                        {
                            NBase.NObject.Static.Instance.Downloader.AddDownload(package);
                            package.State = Static.Instance.Downloading;
                        }

                        public override void AsyncLoad(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitAdd(resource);
                        }

                        public override void Unload(NBase.NObject.Package.IResource resource)
                        {
                            resource.Package.LoadWaitRemove(resource);
                        }
                    }

                    /// <summary>
                    /// Holds the one instance of each state. Code compares states by reference, as
                    /// LoadingWorker's check against Loading does, so packages must be given these
                    /// instances.
                    /// </summary>
                    public class Static
                    {
                        readonly Init init = new Init();
                        readonly Downloading downloading = new Downloading();
                        readonly Downloaded downloaded = new Downloaded();
                        readonly Loading loading = new Loading();
                        readonly Loaded loaded = new Loaded();
                        readonly DownloadFailed downloadFailed = new DownloadFailed();


                        /// <summary>
                        /// Built when the class initializes, so every state exists before the first
                        /// package uses one.
                        /// </summary>
                        private static readonly Static instance = new Static();
                        public static Static Instance
                        {
                            get { return instance; }
                        }


                        public bool Use
                        { get { return true; } }

                        public Init Init { get { return init; } }
                        public Downloading Downloading { get { return downloading; } }
                        public Downloaded Downloaded { get { return downloaded; } }
                        public Loading Loading { get { return loading; } }
                        public Loaded Loaded { get { return loaded; } }
                        public DownloadFailed DownloadFailed { get { return downloadFailed; } }
                    }
                }
            }
        }
    }
}
