/*
 * Drives each package's asset bundle through a set of shared state objects. A package downloads in
 * Init and Downloading, ends up Downloaded or DownloadFailed, then opens its bundle in Loading and
 * serves assets in Loaded. Every state takes the same calls (Destroy, PostDownload, OnDownload,
 * AsyncLoad, Unload) and answers them in its own way. Resources that ask to load before the bundle
 * is open wait in the package's wait list and are replayed once it reaches Loaded. Two
 * MonoBehaviour workers on the root object run the coroutines that open bundles and load assets,
 * in ascending priority-key order, and take turns through the shared ResourceLoader.Lock flag.
 */
namespace NBase.NProcess.NPerform.NPackage
{
    using NBase;
    using NBase.NObject;
    using Package = NBase.NObject.Package;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Swift.Infra;
    using UnityEngine;

    /// <summary>
    /// <para>ResourcePackage의 AssetBundle Proxy의 State를 관리한다.</para>
    /// <para>인터페이스 State의 구현체를 제공한다.</para>
    /// </summary>
    internal class ProxyState
    {
        /// <summary>
        /// 리소스를 다운로드시켜 두는 상태.
        /// </summary>
        public class Init : Package.IState
        {
            /// <summary>
            /// <para>상태 이름.</para>
            /// </summary>
            public override string Name { get { return "Init"; } }

            /// <summary>
            /// <para>다운로드 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if downloaded was ised, <c>false</c> otherwise.</returns>
            public override bool IsDownloaded()
            {
                // A package in Init has not been handed to the downloader yet, so it never counts
                // as downloaded.
                return false;
            }

            /// <summary>
            /// <para>리소스를 파괴시킬 때의 해당 상태이다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void Destroy(Package package)
            {
                package.BeginDestroy();
                package.EndDestroy();
            }

            /// <summary>
            /// <para>Downloader에서 다운로드 를 하고 있는 상태로 변경된다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void PostDownload(Package package)
            {
                // The package is handed to the downloader and the state moves to Downloading,
                // whose OnDownload handles the result.
                NObject.Static.Instance.Downloader.AddDownload(package);
                package.State = ProxyState.Static.Instance.Downloading;
            }

            /// <summary>
            /// <para>AsyncLoad 시에는 예외를 던진다.</para>
            /// </summary>
            /// <param name="resource">Resource.</param>
            public override void AsyncLoad(Package.IResource resource)
            {
                // A resource may only load once PostDownload has moved the package out of Init.
                throw new Exception("Wrong State : Init AsyncLoad");
            }

            /// <summary>
            /// <para>Unload 시 예외를 던진다.</para>
            /// </summary>
            /// <param name="resource">Resource</param>
            public override void Unload(Package.IResource resource)
            {
                // No resource can be waiting or loaded in Init, so there is nothing to remove.
                throw new Exception("Wrong State : Init Unload");
            }
        }


        /// <summary>
        /// 리소스를 다운로드 받을 때의 상태.
        /// </summary>
        public class Downloading : Package.IState
        {
            /// <summary>
            /// <para>상태 이름.</para>
            /// </summary>
            public override string Name { get { return "Downloading"; } }

            /// <summary>
            /// <para> 다운로드 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if downloaded was ised, <c>false</c> otherwise.</returns>
            public override bool IsDownloaded()
            {
                // The file is still in transfer, so the package is not yet downloaded.
                return false;
            }

            /// <summary>
            /// <para>리소스를 파괴시킬 때의 해당 상태이다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void Destroy(Package package)
            {
                package.BeginDestroy();
                // 파괴 프로시져를 대기시킨다.
            }

            /// <summary>
            /// <para>다운로드가 완료외었을 때의 프로시져이다.</para>
            /// <para>성공 여부를 OnComplete에 전달한다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            /// <param name="success"> 성공 여부.</param>
            public override void OnDownload(Package package, bool success, string error, bool cancel)
            {
                // Destroy in this state only began the destroy, and it is finished here once the
                // transfer is over, whatever the result.
                if (package.DestroyWait)
                {
                    package.EndDestroy();
                }
                else
                {
                    // On failure the package moves to DownloadFailed, where PostDownload can retry
                    // and AsyncLoad calls keep waiting.
                    if (!success)
                    {
                        package.State = ProxyState.Static.Instance.DownloadFailed;
                        // A cancelled download changes state but does not raise the failure event.
                        if (!cancel && package.DownloadFailureEvent != null)
                        {
                            package.DownloadFailureEvent(package, error);
                        }
                    }
                    else
                    {
                        // If resources asked to load during the download, the bundle is opened at
                        // once. Otherwise the package rests in Downloaded until the first
                        // AsyncLoad.
                        if (package.LoadWaitCount > 0)
                        {
                            package.State = ProxyState.Static.Instance.Loading;
                            // The package is queued under priority key 1000. Since the worker
                            // takes the smallest key first, packages queued with a key below 1000
                            // open before it.
                            ProxyState.Static.Instance.Loading.Load(package, 1000);
                        }
                        else
                        {
                            package.State = ProxyState.Static.Instance.Downloaded;
                        }
                        // The success event is raised after the state change, so handlers see
                        // Downloaded or Loading.
                        if (!cancel && package.DownloadSuccessEvent != null)
                        {
                            package.DownloadSuccessEvent(package);
                        }
                    }
                }
            }

            /// <summary>
            /// <para>Resource 클래스가 로드가 될 때의 프로시져.</para>
            /// <para>내보낼 때 이벤트를 등록한다.</para>
            /// </summary>
            public override void AsyncLoad(Package.IResource resource)
            {
                // The resource waits in the package list until the bundle opens, and the Loading
                // worker replays that list.
                resource.Package.LoadWaitAdd(resource);
            }

            /// <summary>
            /// <para>Resouece 클래스가 다운로드 과정에서 삭제될 때의 삭제 프로시져.</para>
            /// </summary>
            public override void Unload(Package.IResource resource)
            {
                // A resource dropped during the download only has to leave the wait list.
                resource.Package.LoadWaitRemove(resource);
            }
        }


        /// <summary>
        /// 리소스가 다운로드 받아진 상태.
        /// </summary>
        public class Downloaded : Package.IState
        {
            /// <summary>
            /// <para>상태 이름.</para>
            /// </summary>
            public override string Name { get { return "Downloaded"; } }

            /// <summary>
            /// <para>로딩 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if completed was ised, <c>false</c> otherwise.</returns>
            public override bool IsCompleted()
            {
                // Downloaded means the file is present but the bundle is not open, so loading is
                // not complete.
                return false;
            }

            /// <summary>
            /// <para>리소스를 파괴시킬 때 해당 상태이다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void Destroy(Package package)
            {
                package.BeginDestroy();
                package.EndDestroy();
            }

            /// <summary>
            /// <para>즉시 로드한다.</para>
            /// </summary>
            public override void AsyncLoad(Package.IResource resource)
            {
                // The resource joins the wait list first, so the Loading worker replays it once
                // the bundle opens.
                resource.Package.LoadWaitAdd(resource);
                // The state must be Loading before the worker checks it after the open, or that
                // check throws.
                resource.Package.State = ProxyState.Static.Instance.Loading;
                // The resource priority becomes the key of the bundle open, so lower values open
                // earlier.
                ProxyState.Static.Instance.Loading.Load(resource.Package, resource.Priority);
            }

            /// <summary>
            /// <para>Resouece 클래스가 로드가 될 때의 삭제 프로시져.</para>
            /// </summary>
            public override void Unload(Package.IResource resource)
            {
                resource.Package.LoadWaitRemove(resource);
            }
        }


        /// <summary>
        /// <para>번들에 읽을 때의 상태.</para>
        /// </summary>
        public class Loading : Package.IState
        {
            /// <summary>
            /// 번들 처리 담당 객체.
            /// </summary>
            private LoadingWorker worker;

            /// <summary>
            /// <para>상태 이름.</para>
            /// </summary>
            public override string Name { get { return "Loading"; } }

            /// <summary>
            /// <para>로딩 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if completed was ised, <c>false</c> otherwise.</returns>
            public override bool IsCompleted()
            {
                // The bundle is still opening, so the package is not complete.
                return false;
            }

            /// <summary>
            /// <para>리소스를 파괴시킬 때 해당 상태이다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void Destroy(Package package)
            {
                package.BeginDestroy();
            }

            /// <summary>
            /// <para>Async Load 프로시져이다.</para>
            /// </summary>
            /// <param name="resource">Resource.</param>
            public override void AsyncLoad(Package.IResource resource)
            {
                // The request joins the package wait list and is replayed when the open finishes.
                resource.Package.LoadWaitAdd(resource);
            }

            /// <summary>
            /// <para>Resouece 클래스가 로딩 중일 때의 삭제 프로시져.</para>
            /// </summary>
            public override void Unload(Package.IResource resource)
            {
                // A resource removed while its bundle is opening leaves the wait list and gets no
                // load callback.
                resource.Package.LoadWaitRemove(resource);
            }

            /// <summary>
            /// <para>번들 파일을 로드한다.</para>
            /// </summary>
            /// <param name="package">Package.</param>
            /// <param name="priority">Priority.</param>
            public void Load(Package package, uint priority)
            {
                // The worker is created on first use. Since Static holds one Loading instance, all
                // packages share this single worker.
                if (null == this.worker)
                {
                    // The worker is a component on the root object, because coroutines need a
                    // MonoBehaviour to run.
                    this.worker = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<LoadingWorker>();
                }
                // The worker only queues the package here. Its coroutine opens the bundle later.
                this.worker.Load(package, priority);
            }

            /// <summary>
            /// <para>번들 로딩 처리 객체.</para>
            /// </summary>
            private class LoadingWorker : MonoBehaviour
            {
                /// <summary>
                /// 번들 동시 로드 제한.
                /// </summary>
                private const int concurrentMaxCount = 1;

                /// <summary>
                /// 동시 처리 중인 번들 수.
                /// </summary>
                private int concurrentCount = 0;

                /// <summary>
                /// 패키지 목록.
                /// </summary>
                private SortedDictionary<uint, Queue<Package>> packageQueue;

                /// <summary>
                /// 번들을 로드한다.
                /// </summary>
                /// <param name="package">패키지.</param>
                /// <param name="priority">로드 우선도.</param>
                public void Load(Package package, uint priority)
                {
                    // The queue map is created lazily on the first Load.
                    if (null == this.packageQueue)
                    {
                        // SortedDictionary keeps its keys in ascending order, so the first entry
                        // is always the smallest priority.
                        this.packageQueue = new SortedDictionary<uint, Queue<Package>>();
                    }
                    // Packages with equal priority share one FIFO queue and open in arrival order.
                    Queue<Package> queue;
                    if (!this.packageQueue.TryGetValue(priority, out queue))
                    {
                        queue = new Queue<Package>();
                        this.packageQueue.Add(priority, queue);
                    }
                    // The package is queued before runners start, so a new runner finds it at
                    // once.
                    queue.Enqueue(package);
                    // New runners are bounded by the number of priority buckets and by the free
                    // slots left under concurrentMaxCount.
                    int maxCount = this.packageQueue.Count;
                    // Example: on the first call the count is 1 bucket and the free slots are 1 -
                    // 0 = 1, so one runner starts. On later calls concurrentCount is 1, so the
                    // free slots are 0 and none start.
                    if (maxCount > LoadingWorker.concurrentMaxCount - this.concurrentCount)
                    {
                        maxCount = LoadingWorker.concurrentMaxCount - this.concurrentCount;
                    }
                    for (int count = 0; count < maxCount; ++count)
                    {
                        // Each runner loops forever, so concurrentCount counts live runners and is
                        // not lowered when one package finishes.
                        this.StartCoroutine(this.AsyncRun());
                        ++this.concurrentCount;
                    }
                }

                /// <summary>
                /// 비동기 실행 프로시저.
                /// </summary>
                private IEnumerator AsyncRun()
                {
                    // The runner never ends on its own. It idles a frame at a time while there is
                    // no work.
                    while (true)
                    {
                        // An empty or missing map means no work, so the runner waits one frame and
                        // checks again.
                        if (null == this.packageQueue || this.packageQueue.Count == 0)
                        {
                            yield return null;
                            continue;
                        }

                        // The enumerator returns the smallest priority key first.
                        var dicIter = this.packageQueue.GetEnumerator();
                        if (!dicIter.MoveNext())
                        {
                            yield return null;
                            continue;
                        }

                        var priority = dicIter.Current.Key;

                        var firstQueue = dicIter.Current.Value;

                        // The package is taken from the head of that key's queue, so packages
                        // within one priority open first in, first out.
                        var package = firstQueue.Dequeue();

                        // An empty bucket is removed so the next pass moves on to the next key.
                        if (firstQueue.Count == 0)
                        {
                            this.packageQueue.Remove(priority);
                        }

                        // request using AssetBundle.LoadFromFileAsync Thread safe
                        while (NBase.NObject.Static.Instance.ResourceLoader.Lock)
                        {
                            // Bundle opens and asset reads from both workers take turns through
                            // this shared flag. The runner waits a frame at a time until it is
                            // free.
                            yield return null;
                        }

                        // The flag is set right after the wait with no yield between them, so the
                        // check and the set happen in the same frame.
                        NBase.NObject.Static.Instance.ResourceLoader.Lock = true;

                        // Load AssetBundle
                        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(NBase.NObject.Package.rootPath + package.Path);

                        // wait
                        yield return request;

                        // The flag is released as soon as the request finishes, before any state
                        // handling that can throw or continue.
                        NBase.NObject.Static.Instance.ResourceLoader.Lock = false;

                        package.AssetBundleBuffer = null;

                        // Unity returns a null assetBundle when the file could not be opened.
                        var assetBundle = request.assetBundle;
                        if (null == assetBundle)
                        {
                            // Load Fail
                            ProxyState.Loading.LoadingWorker.procFailure(package);
                            // After a failure the runner goes straight on to the next queued
                            // package.
                            continue;
                        }

                        package.AssetBundle = assetBundle;

                        // A Destroy that arrived while the bundle was opening was only begun; it
                        // is finished here and the bundle is released.
                        if (package.DestroyWait)
                        {
                            // Unload(true) also destroys any objects loaded from the bundle, so
                            // the whole package is released.
                            assetBundle.Unload(true);
                            package.AssetBundle = null;
                            package.EndDestroy();
                            // A destroyed package never reaches Loaded, and its waiting resources
                            // are not replayed.
                            continue;
                        }


                        // Loading -> Loaded
                        var state = package.State;
                        // Only a package still in Loading may become Loaded. Any other state here
                        // means a call changed it while the open was in progress.
                        if (state != ProxyState.Static.Instance.Loading)
                        {
                            // The count is lowered before throwing because the exception ends this
                            // coroutine, and a later Load can then start a replacement runner.
                            this.concurrentCount--;
                            throw new Exception(string.Format("Wrong State {0} / OnLoad", state.Name));
                        }
                        package.State = ProxyState.Static.Instance.Loaded;
                        // Each waiting resource is passed to the Loaded state, which queues it
                        // with LoadedWorker for the real asset load.
                        var loadItr = package.LoadWaitGetEnumerator();
                        // The list is cleared only after the loop, so the enumerator is not broken
                        // while replaying.
                        while (loadItr.MoveNext())
                        {
                            // Loaded로 상태가 변경되었으니 즉시 로딩 처리된다.
                            package.State.AsyncLoad(loadItr.Current);
                        }
                        package.LoadWaitClear();
                    }
                }

                /// <summary>
                /// <para>번들 로드 실패 시 처리.</para>
                /// </summary>
                /// <param name="package">실패한 패키지</param>
                private static void procFailure(Package package)
                {
                    package.State = ProxyState.Static.Instance.Downloaded;
                    // Exception text from the handlers is gathered here, one line per failing
                    // resource.
                    string penStack = null;
                    // The package state is set to Downloaded before this point, so a later
                    // AsyncLoad tries to open the bundle again.
                    var itr = package.LoadWaitGetEnumerator();
                    while (itr.MoveNext())
                    {
                        var resource = itr.Current;
                        // Each waiting resource that has a handler hears of the failure once. Null
                        // entries and resources without a handler are skipped.
                        if (null != resource && null != resource.EventResourceLoad)
                        {
                            // The try sits inside the loop, so one handler's exception does not
                            // stop the others from being told.
                            try
                            {
                                // The handler receives false with the reason AssetBundlLoadFail.
                                resource.EventResourceLoad.Invoke(resource, false, "AssetBundlLoadFail");
                            }
                            catch (Exception e)
                            {
                                Trace.Exception(e);
                                // The text starts as null and becomes a string on the first
                                // exception.
                                if (null == penStack)
                                {
                                    penStack = string.Empty;
                                }
                                // Each failure appends the resource name, the exception text and a
                                // line break.
                                penStack += resource.Name;
                                penStack += e;
                                penStack += "\r\n";
                            }
                        }
                    }
                    package.LoadWaitClear();
                }
            }
        }


        /// <summary>
        /// <para>번들에 다 읽어들인 상태.</para>
        /// </summary>
        public class Loaded : Package.IState
        {
            /// <summary>
            /// 번들 처리 담당 객체.
            /// </summary>
            private LoadedWorker worker;

            /// <summary>
            /// <para>상태 이름.</para>
            /// </summary>
            public override string Name { get { return "Loaded"; } }

            /// <summary>
            /// <para>로딩 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if completed was ised, <c>false</c> otherwise.</returns>
            public override bool IsCompleted()
            {
                // Loaded is the only state in this set besides DownloadFailed where IsCompleted
                // returns true.
                return true;
            }

            /// <summary>
            /// <para>리소스를 파괴시킬 때 해당 상태이다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void Destroy(Package package)
            {
                package.BeginDestroy();
                // The bundle is unloaded only if one was set. Unload(true) also destroys the
                // objects loaded from it.
                if (null != package.AssetBundle)
                {
                    package.AssetBundle.Unload(true);
                }
                package.EndDestroy();
            }

            /// <summary>
            /// The package is already downloaded and open, so a second download request is ignored.
            /// </summary>
            public override void PostDownload(Package package)
            {
                // 이미 이 상태이면
            }

            /// <summary>
            /// Each request is passed to the single LoadedWorker, which is created the first time
            /// it is needed.
            /// </summary>
            public override void AsyncLoad(Package.IResource resource)
            {
                if (null == this.worker)
                {
                    // The worker is added to the root object once. Its Awake asserts that no other
                    // LoadedWorker exists.
                    this.worker = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<LoadedWorker>();
                }
                this.worker.Load(resource);
            }

            /// <summary>
            /// Removes a loaded resource, destroys its clone if it owns one, and may queue the
            /// package for unload.
            /// </summary>
            public override void Unload(Package.IResource resource)
            {
                // LoadedRemove reports whether the resource was in the loaded set. A resource that
                // was never loaded, or was already removed, stops here.
                bool includes = resource.Package.LoadedRemove(resource);
                if (!includes)
                {
                    return;
                }

                // Read-only resources share the bundle asset itself, so only the per-resource
                // clones made by Instantiate are destroyed.
                if (!resource.ReadOnly && (null != resource.UnityObject))
                {
                    UnityEngine.Object.Destroy(resource.UnityObject);
                }

                // The worker exists here, since in this file LoadedAdd is only called from
                // LoadedWorker. TryDestroyWait queues the package only when no resource is still
                // loaded or loading.
                this.worker.TryDestroyWait(resource.Package);
            }

            /// <summary>
            /// Loads one asset by name, either from the open bundle or from Resources, depending on
            /// RemoteResource.
            /// </summary>
            public override UnityEngine.Object Load(Package package, string name)
            {
                if (NObject.Static.Instance.RemoteResource)
                {
                    // With remote resources the asset comes straight from the open bundle.
                    return package.AssetBundle.LoadAsset(name);
                }
                // Otherwise ".unity3d" in the URL is replaced by "Text/". For example
                // "ui/main.unity3d" plus name "icon" becomes "ui/mainText/icon".
                string path = package.URL.Replace(".unity3d", "Text/");
                return UnityEngine.Resources.Load(path + name);
            }

            /// <summary>
            /// Loads assets out of open bundles, a capped number per frame, and unloads bundles
            /// whose packages have no resources left.
            /// </summary>
            public class LoadedWorker : MonoBehaviour
            {
                /// <summary>
                /// 번들 동시 로드 제한.
                /// </summary>
                private const int concurrentMaxCount = 1;

                /// <summary>
                /// <para>주의 : 전체 중의 상태에 따른 조건으로 이 값은 되도록 줄여야 한다.</para>
                /// <para>비슷하면 초당 프레임율을 상정하자</para>
                /// </summary>
                public static int instantiateMaxCount = 4;

                /// <summary>
                /// <para>Wait Queue Destory.</para>
                /// </summary>
                private Queue<Package> destroyWaitQueue;

                /// <summary>
                /// <para>다음번 Runner의 Wait Queue Destory.</para>
                /// </summary>
                private Queue<Package> destroyWaitTempQueue;

                /// <summary>
                /// 동시 처리 중인 번들 수.
                /// </summary>
                private int concurrentCount = 0;

                /// <summary>
                /// 리소스 목록.
                /// </summary>
                private SortedDictionary<uint, Queue<Package.IResource>> resourceQueue;

                /// <summary>
                /// This Object.
                /// </summary>
                public static LoadedWorker This;

                /// <summary>
                /// <para>Awake.</para>
                /// </summary>
                public void Awake()
                {
                    // Only one worker may exist, and static callers such as IsIdle reach it
                    // through This.
                    Trace.Assert(null == LoadedWorker.This);
                    LoadedWorker.This = this;
                }

                /// <summary>
                /// <para>Destoyed.</para>
                /// </summary>
                public void OnDestroy()
                {
                    // The static reference is cleared on destroy, so IsIdle then reports idle.
                    LoadedWorker.This = null;
                }

                /// <summary>
                /// <para>아이들 상태인지 조사한다.</para>
                /// </summary>
                /// <returns><c>true</c> 아이들 상태.</returns>
                public static bool IsIdle()
                {
                    // With no worker there is no queued work, so the state counts as idle.
                    if (null == LoadedWorker.This)
                    {
                        return true;
                    }
                    // The worker is idle when no package waits to be unloaded and no resource
                    // waits to load. A null queue counts as empty.
                    return (null == LoadedWorker.This.destroyWaitQueue || LoadedWorker.This.destroyWaitQueue.Count == 0) &&
                            (null == LoadedWorker.This.resourceQueue || 0 == LoadedWorker.This.resourceQueue.Count);
                }

                /// <summary>
                /// <para>파괴시도 관련 프로시져.</para>
                /// </summary>
                /// <param name="package">파괴시도 패키지.</param>
                public void TryDestroyWait(Package package)
                {
                    // A package still serving or loading resources stays open, and the last
                    // resource to leave calls this again.
                    if (package.LoadedCount > 0 || package.LoadingCount > 0)
                    {
                        return;
                    }
                    if (null == this.destroyWaitQueue)
                    {
                        this.destroyWaitQueue = new Queue<Package>();
                    }
                    // The same package can be queued more than once. Update checks the counts
                    // again before unloading.
                    this.destroyWaitQueue.Enqueue(package);
                }

                /// <summary>
                /// <para>리소스를 로드한다.</para>
                /// </summary>
                /// <param name="resource">리소스.</param>
                public void Load(Package.IResource resource)
                {
                    // Adding to the loading set first keeps LoadingCount above zero, so
                    // TryDestroyWait will not queue the package while this request is pending.
                    resource.Package.LoadingAdd(resource);
                    Queue<Package.IResource> queue;
                    // AsyncRun sets the map to null once it empties, so it is rebuilt here when
                    // needed.
                    if (null == this.resourceQueue || !this.resourceQueue.TryGetValue(resource.Priority, out queue))
                    {
                        if (null == this.resourceQueue)
                        {
                            this.resourceQueue = new SortedDictionary<uint, Queue<Package.IResource>>();
                        }
                        queue = new Queue<Package.IResource>();
                        // Each priority key gets its own FIFO queue, and AsyncRun drains the
                        // smallest key first.
                        this.resourceQueue.Add(resource.Priority, queue);
                    }
                    queue.Enqueue(resource);
                }

                /// <summary>
                /// Update 이벤트.
                /// </summary>
                private void Update()
                {
                    // As in LoadingWorker, new runners are bounded by the bucket count and by the
                    // free slots under concurrentMaxCount, which is 1.
                    var maxCount = (null == this.resourceQueue ? 0 : this.resourceQueue.Count);
                    if (maxCount > LoadedWorker.concurrentMaxCount - this.concurrentCount)
                    {
                        maxCount = LoadedWorker.concurrentMaxCount - this.concurrentCount;
                    }
                    for (int count = 0; count < maxCount; ++count)
                    {
                        // Runners never finish, so after the first one starts concurrentCount
                        // stays at 1 and no more are added.
                        this.StartCoroutine(this.AsyncRun());
                        ++this.concurrentCount;
                    }

                    // The temp queue is cleared on every frame before any unload runs.
                    if (null != this.destroyWaitTempQueue)
                    {
                        this.destroyWaitTempQueue.Clear();
                    }

                    // 파일을 읽는 등으로 Lock 될 때에는 무시
                    if (NObject.Static.Instance.ResourceLoader.Lock)
                    {
                        // Unloading is skipped while a bundle or asset read holds the Lock, and
                        // the wait queue is kept for a later frame.
                        return;
                    }

                    if (null != this.destroyWaitQueue && 0 < this.destroyWaitQueue.Count)
                    {
                        while (this.destroyWaitQueue.Count > 0)
                        {
                            Package package = this.destroyWaitQueue.Dequeue();
                            // Counts are checked again, since a resource may have loaded after the
                            // package was queued. Such packages are dropped from the queue.
                            if (null == package || 0 < package.LoadedCount || 0 < package.LoadingCount)
                            {
                                continue;
                            }
                            // Each package is guarded alone, so one failing unload does not stop
                            // the rest of the queue.
                            try
                            {
                                package.AssetsClear();
                                // Only a breadcrumb is written when the bundle is already gone,
                                // and the state change below still runs.
                                if (null == package.AssetBundle)
                                {
                                    Trace.Breadcrumb("Unloading ab: already null.");
                                }
                                // Cached assets are cleared, the bundle is unloaded with its
                                // objects, and the state returns to Downloaded, so the next
                                // AsyncLoad opens the bundle again.
                                if (null != package.AssetBundle)
                                {
                                    package.AssetBundle.Unload(true);
                                    package.AssetBundle = null;
                                }
                                package.State = ProxyState.Static.Instance.Downloaded;
                            }
                            catch (Exception e)
                            {
                                Trace.Breadcrumb("Unloading ab: has exception.");
                                Trace.Breadcrumb("while loop failed.");
                                Trace.Exception(e);
                            }
                        }
                    }

                    // The drained wait queue is replaced by the temp queue, and TryDestroyWait
                    // creates a new queue when one is needed.
                    this.destroyWaitQueue = this.destroyWaitTempQueue;
                    this.destroyWaitTempQueue = null;
                }

                /// <summary>
                /// 비동기 실행 프로시저.
                /// </summary>
                private IEnumerator AsyncRun()
                {
                    // The counter lives across loop passes and counts resources handled since the
                    // last throttle yield.
                    var instantiated = 0;
                    while (true)
                    {
                        // The runner idles a frame at a time while nothing is queued.
                        if (null == this.resourceQueue || this.resourceQueue.Count == 0)
                        {
                            yield return null;
                            continue;
                        }

                        var inLoadingPage = false;
                        var control = NObject.Static.Instance.Fader.LoadingControl;
                        // While the loading control is enabled the per-frame cap is not applied,
                        // so queued resources go through faster.
                        if (null != control && control.IsEnabled())
                        {
                            inLoadingPage = true;
                        }

                        // 한 프레임에 적당히 처리되도록 유도한다.
                        if (instantiateMaxCount <= instantiated && !inLoadingPage)
                        {
                            // Example: with instantiateMaxCount at 4, the fifth resource in a
                            // frame resets the counter and waits for the next frame.
                            instantiated = 0;
                            yield return null;
                        }

                        // The enumerator returns the smallest priority key first.
                        var dicIter = this.resourceQueue.GetEnumerator();
                        if (!dicIter.MoveNext())
                        {
                            yield return null;
                            continue;
                        }

                        var priority = dicIter.Current.Key;

                        var firstQueue = dicIter.Current.Value;

                        var resource = firstQueue.Dequeue();

                        // An empty bucket is removed, and when the last one goes the map becomes
                        // null, which IsIdle and Load both treat as empty.
                        if (firstQueue.Count == 0)
                        {
                            this.resourceQueue.Remove(priority);
                            if (this.resourceQueue.Count == 0)
                            {
                                this.resourceQueue = null;
                            }
                        }

                        var state = resource.Package.State;
                        // 파괴 대기중이라면
                        if (resource.DestroyWait)
                        {
                            // A resource marked for destroy leaves the loading set without a
                            // callback, and the package may then be queued for unload.
                            resource.Package.LoadingRemove(resource);
                            this.TryDestroyWait(resource.Package);
                            continue;
                        }

                        // Every resource that reaches this point counts toward the per-frame cap,
                        // including ones served from the cache.
                        instantiated++;

                        // Single resources load one named asset. The others load every asset in
                        // the bundle.
                        if (resource.Single)
                        {
                            UnityEngine.Object asset;
                            // Loaded assets are cached per package by name, so a second resource
                            // with the same name skips the bundle read.
                            var exist = resource.Package.TryGetAsset(resource.Name, out asset);
                            if (!exist)
                            {
                                // The asset read takes turns with bundle opens through the same
                                // shared Lock flag.
                                while (NBase.NObject.Static.Instance.ResourceLoader.Lock)
                                {
                                    yield return null;
                                }
                                NBase.NObject.Static.Instance.ResourceLoader.Lock = true;

                                // The read uses the resource name and its Unity object type.
                                AssetBundleRequest request = resource.Package.AssetBundle.LoadAssetAsync(resource.Name, resource.UnityObjectType);
                                yield return request;
                                // The Lock is released right after the request finishes, before
                                // any callback runs.
                                NBase.NObject.Static.Instance.ResourceLoader.Lock = false;

                                // A null asset means the bundle holds nothing of that name and
                                // type.
                                if (null == request.asset)
                                {
                                    Trace.Breadcrumb("LoadAsync Fail : " + resource.Package.Path + " / " + resource.Name);
                                    try
                                    {
                                        // A missing asset is reported once.
                                        resource.EventResourceLoad(resource, false, "NotExist");
                                    }
                                    catch (Exception e)
                                    {
                                        Trace.Breadcrumb("Exception while process " + resource.Package.Path + " / " + resource.Name);
                                        Trace.Exception(e);
                                    }
                                    // A failed resource leaves the loading set and is not added as
                                    // loaded.
                                    resource.Package.LoadingRemove(resource);
                                    this.TryDestroyWait(resource.Package);
                                    continue;
                                }

                                try
                                {
                                    // A failure to add the asset to the cache is only logged, and
                                    // the loaded asset is still used below.
                                    resource.Package.AddAsset(resource.Name, request.asset);
                                }
                                catch (Exception e)
                                {
                                    Trace.Breadcrumb("failed to add " + resource.Name);
                                    Trace.Exception(e);
                                }

                                asset = request.asset;
                            }
                            // The resource leaves the loading set before DestroyWait is checked
                            // again, since a destroy may have arrived during the async read.
                            resource.Package.LoadingRemove(resource);
                            if (resource.DestroyWait)
                            {
                                this.TryDestroyWait(resource.Package);
                                continue;
                            }
                            // Read-only resources share the asset itself. Others get their own
                            // clone, which Loaded.Unload destroys later.
                            resource.UnityObject = resource.ReadOnly ? asset : UnityEngine.Object.Instantiate(asset);

                            // The resource joins the loaded set, which holds the package open
                            // against TryDestroyWait.
                            resource.Package.LoadedAdd(resource);

                            if (null != resource.EventResourceLoad)
                            {
                                try
                                {
                                    // A null object is reported as LoadFail. Otherwise the handler
                                    // receives true with an empty reason.
                                    if (null == resource.UnityObject)
                                    {
                                        resource.EventResourceLoad(resource, false, "LoadFail");
                                    }
                                    else
                                    {
                                        resource.EventResourceLoad(resource, true, string.Empty);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Trace.Breadcrumb("Exception while process " + resource.Package.Path + " / " + resource.Name);
                                    Trace.Exception(e);
                                }
                            }
                        }
                        // Load All Asset
                        else
                        {
                            // LoadAllAssets is a synchronous call on the open bundle and runs
                            // without taking the Lock.
                            resource.UnityObjects = resource.Package.AssetBundle.LoadAllAssets();
                            resource.Package.LoadingRemove(resource);
                            resource.Package.LoadedAdd(resource);

                            try
                            {
                                // The multi-asset path always reports success to the handler.
                                resource.EventResourceLoad(resource, true, string.Empty);
                            }
                            catch (Exception e)
                            {
                                Trace.Breadcrumb(resource.Package.Path + " / " + resource.Name);
                                Trace.Exception(e);
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// <para>다운로드시 실패했을 경우.</para>
        /// </summary>
        public class DownloadFailed : Package.IState
        {
            /// <summary>
            /// <para>상태 이름.</para>
            /// </summary>
            public override string Name { get { return "DownloadFailed"; } }

            /// <summary>
            /// <para>다운로드 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if downloaded was ised, <c>false</c> otherwise.</returns>
            public override bool IsDownloaded()
            {
                // A failed download leaves the package without a usable file.
                return false;
            }

            /// <summary>
            /// <para>로딩 상태인지 조사한다.</para>
            /// </summary>
            /// <returns><c>true</c>, if completed was ised, <c>false</c> otherwise.</returns>
            public override bool IsCompleted()
            {
                // A failed package counts as completed, so completion checks do not wait on it.
                return true;
            }

            /// <summary>
            /// <para>리소스를 파괴시킬 때 해당 상태이다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void Destroy(Package package)
            {
                package.BeginDestroy();
                package.EndDestroy();
            }

            /// <summary>
            /// <para>Downloader에서 다운로드 를 하고 있는 상태로 변경된다.</para>
            /// </summary>
            /// <param name="package">This State Holder.</param>
            public override void PostDownload(Package package)
            {
                // PostDownload starts the download again, and the package goes back to
                // Downloading.
                NObject.Static.Instance.Downloader.AddDownload(package);
                package.State = ProxyState.Static.Instance.Downloading;
            }

            /// <summary>
            /// <para>Async Load 프로시져이다.</para>
            /// <para>Resource 클래스가 로드가 될 때의 프로시져.</para>
            /// <para>내보낼 때 이벤트를 등록한다.</para>
            /// </summary>
            public override void AsyncLoad(Package.IResource resource)
            {
                // Resources keep waiting in the wait list, so a later successful retry can replay
                // them.
                resource.Package.LoadWaitAdd(resource);
            }

            /// <summary>
            /// <para>Resouece 클래스가 다운로드 과정에서 삭제될 때의 삭제 프로시져.</para>
            /// </summary>
            public override void Unload(Package.IResource resource)
            {
                // A resource dropped before any retry only has to leave the wait list.
                resource.Package.LoadWaitRemove(resource);
            }
        }


        /// <summary>
        /// <para>상태 인스턴스 집합.</para>
        /// </summary>
        public class Static
        {
            /// <summary>
            /// 초기화 상태.
            /// </summary>
            private readonly Init init = new Init();

            /// <summary>
            /// 다운로딩 상태.
            /// </summary>
            private readonly Downloading downloading = new Downloading();

            /// <summary>
            /// 다운로드 완료 상태.
            /// </summary>
            private readonly Downloaded downloaded = new Downloaded();

            /// <summary>
            /// 로딩 되는 상태.
            /// </summary>
            private readonly Loading loading = new Loading();

            /// <summary>
            /// 로딩 완료된 상태.
            /// </summary>
            private readonly Loaded loaded = new Loaded();

            /// <summary>
            /// 다운로드 실패한 상태.
            /// </summary>
            private readonly DownloadFailed downloadFailed = new DownloadFailed();

            /// <summary>
            /// Static Instance.
            /// </summary>
            private static readonly Static instance = new Static();

            /// <summary>
            /// <para>초기화 상태.</para>
            /// </summary>
            public Init Init { get { return this.init; } }

            /// <summary>
            /// <para>다운로딩 상태.</para>
            /// </summary>
            public Downloading Downloading { get { return this.downloading; } }

            /// <summary>
            /// <para>다운로드 완료 상태.</para>
            /// </summary>
            public Downloaded Downloaded { get { return this.downloaded; } }

            /// <summary>
            /// <para>로딩 상태.</para>
            /// </summary>
            public Loading Loading { get { return this.loading; } }

            /// <summary>
            /// <para>로딩 완료 상태.</para>
            /// </summary>
            public Loaded Loaded { get { return this.loaded; } }

            /// <summary>
            /// <para>다운로드 실패.</para>
            /// </summary>
            public DownloadFailed DownloadFailed { get { return this.downloadFailed; } }

            /// <summary>
            /// Static Instance.
            /// </summary>
            public static Static Instance { get { return Static.instance; } }
        } // ProxyState.Static Class
    }
}
