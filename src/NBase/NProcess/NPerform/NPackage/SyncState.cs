using System;
using System.Collections.Generic;

using UnityEngine;
using System.IO;
using NBase.NObject;
using Swift.Infra;

namespace NBase.NProcess.NPerform.NPackage
{
    using Package = NBase.NObject.Package;
    /// <summary>
    /// <para>ResourcePackage의 AssetBundle Proxy의 State를 관리한다.</para>
    /// <para>인터페이스 State의 구현체를 제공한다.</para>
    /// </summary>
    internal class SyncState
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
                package.State = SyncState.Static.Instance.Downloading;
            }

            /// <summary>
            /// <para>AsyncLoad 시에는 예외를 던진다.</para>
            /// </summary>
            /// <param name="resource">Resource.</param>
            public override void AsyncLoad(Package.IResource resource)
            {
                throw new Exception("Wrong State : Init AsyncLoad");
            }

            /// <summary>
            /// <para>Unload 시 예외를 던진다.</para>
            /// </summary>
            /// <param name="resource">Resource</param>
            public override void Unload(Package.IResource resource)
            {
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
                // A Destroy that arrived during the download finishes here, and the success event
                // is skipped.
                if (package.DestroyWait)
                {
                    package.EndDestroy();
                    return;
                }

                // AssetBundle에 로딩하지 않고 인게임 로딩 할 때 로딩한다.
                package.State = SyncState.Static.Instance.Loaded;

                // The state here is Loaded even when success is false, and resources on the wait
                // list are not passed to the worker.
                if (!cancel && null != package.DownloadSuccessEvent)
                {
                    package.DownloadSuccessEvent(package);
                }
            }

            /// <summary>
            /// <para>Resouece 클래스가 로드가 될 때의 로드 대기 프로시져.</para>
            /// </summary>
            public override void AsyncLoad(Package.IResource resource)
            {
                // 로드 대기 상태로 들어간다.
                resource.Package.LoadWaitAdd(resource);
            }

            /// <summary>
            /// <para>Resouece 클래스가 다운로드 과정에서 삭제될 때의 삭제 프로시져.</para>
            /// </summary>
            public override void Unload(Package.IResource resource)
            {
                resource.Package.LoadWaitRemove(resource);
            }
        }


        /// <summary>
        /// 리소스가 다운로드 받아진 상태.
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

            public override void AsyncLoad(Package.IResource resource)
            {
                // The worker is created lazily on the root object and shared by all packages in
                // this mode.
                if (null == this.worker)
                {
                    this.worker = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<LoadedWorker>();
                }
                this.worker.Load(resource);
            }

            public override void Unload(Package.IResource resource)
            {
                // A read-only resource shares the source asset, so only instantiated copies are
                // destroyed; nothing else is released.
                if (!resource.ReadOnly && (null != resource.UnityObject))
                {
                    UnityEngine.Object.Destroy(resource.UnityObject);
                }
            }

            public override UnityEngine.Object Load(Package package, string name)
            {
                // Uses Path, while ProxyState's local branch uses URL. Both replace ".unity3d"
                // with "Text/".
                string path = package.Path.Replace(".unity3d", "Text/");
                return Resources.Load(path + name);
            }
        }


        /// <summary>
        /// <para>Text Asset을 로드한다.</para>
        /// </summary>
        public class LoadedWorker : MonoBehaviour
        {
            /// <summary>
            /// Resource 목록.
            /// </summary>
            private readonly LinkedList<Package.IResource> resourceQueue = new LinkedList<Package.IResource>();

            /// <summary>
            /// <para>리소스를 로드한다.</para>
            /// </summary>
            /// <param name="resource">리소스.</param>
            public void Load(Package.IResource resource)
            {
                // The resource is only queued; the next Update loads every queued resource in one
                // frame, in order of arrival.
                this.resourceQueue.AddLast(resource);
            }

            private static UnityEngine.Object LoadAsset(string root, string path, string assetName, Type assetType)
            {
                var suffix = ".prefab";
                // The file extension depends on the asset type: text assets drop the extension and
                // use "Info/" as the folder, and other types not listed use ".prefab".
                if (typeof(UnityEngine.TextAsset) == assetType)
                {
                    suffix = string.Empty;
                    path = "Info/";
                }
                else if (typeof(UnityEngine.Texture2D) == assetType)
                {
                    suffix = ".png";
                }
                else if (typeof(UnityEngine.AudioClip) == assetType)
                {
                    suffix = ".mp3";
                }
                else if (typeof(UnityEngine.Font) == assetType)
                {
                    suffix = ".ttf";
                    // A font is tried as ".ttf" on disk first; ".otf" is used when that file does
                    // not exist.
                    var testPath = string.Format("{0}{1}{2}{3}", root, path, assetName, suffix);
                    var info = new FileInfo(testPath);
                    if (!info.Exists)
                    {
                        suffix = ".otf";
                    }
                }

                var fullPath = string.Format("{0}{1}{2}{3}", root, path, assetName, suffix);
                // The result is always null here, so callers always fall through to
                // Resources.Load.
                return null;
            }
            private static UnityEngine.Object Load(string path, string resourceName, Type resourceType = null)
            {
                path = path.Replace(".unity3d", "Text/");
                var asset = LoadAsset("Assets/TempResources/", path, resourceName, resourceType);
                if (null != asset)
                {
                    return asset;
                }
                // When textureQuality is 0, the SD folder is tried before the default folder.
                if (Resource.textureQuality == 0)
                {
                    asset = LoadAsset("Assets/BundleResourcesSD/", path, resourceName, resourceType) ??
						LoadAsset("Assets/BundleResources/", path, resourceName, resourceType);
                }
                else
                {
                    asset = LoadAsset("Assets/BundleResources/", path, resourceName, resourceType);
                }
                // Resources.Load is the final source, and the type filter is applied only when one
                // is given.
                return asset ??
					((null == resourceType) ? Resources.Load(path + resourceName) : Resources.Load(path + resourceName, resourceType));
            }
            private UnityEngine.Object[] LoadAll(Package package, string resourceName, Type resourceType = null)
            {
                var path = package.Path.Replace(".unity3d", "Text/");
                // The type filter is applied only when a type is given.
                return (null == resourceType) ? Resources.LoadAll(path + resourceName) : Resources.LoadAll(path + resourceName, resourceType);
            }

            /// <summary>
            /// Update 이벤트.
            /// </summary>
			void Update()
            {
                string penStack = null;
                // The next node is saved before the current one is removed, so removing it does
                // not break the walk.
                var itr = this.resourceQueue.First;
                while (null != itr)
                {
                    var resource = itr.Value;
                    var temp = itr;
                    itr = itr.Next;
                    this.resourceQueue.Remove(temp);

                    // 파괴 대기중이라면
                    if (resource.DestroyWait)
                    {
                        // A resource waiting to be destroyed is dropped with no callback.
                        continue;
                    }

                    var loaded = false;
                    if (resource.Single)
                    {
                        UnityEngine.Object asset = Load(resource.Package.Path, resource.Name, resource.UnityObjectType);
                        // An SD-named resource that is missing is retried once with "_sd/" removed
                        // from its name, to load the default asset.
                        if (null == asset && !resource.HD)
                        {
                            var fallbackName = resource.Name.Replace("_sd/", "/");
                            asset = Load(resource.Package.Path, fallbackName, resource.UnityObjectType);
                        }
                        if (null != asset)
                        {
                            loaded = true;
                            resource.UnityObject = resource.ReadOnly ? asset : UnityEngine.Object.Instantiate(asset);
                        }
                    }
                    else
                    {
                        // The multi-asset path sets loaded only when at least one asset was found.
                        resource.UnityObjects = this.LoadAll(resource.Package, resource.Name, resource.UnityObjectType);
                        loaded = (null != resource.UnityObjects) && (0 < resource.UnityObjects.Length);
                    }

                    // Action
                    if (null != resource.EventResourceLoad)
                    {
                        var reason = string.Empty;
                        if (!loaded)
                        {
                            reason = "LoadFail";
                            var message = "LoadFail : " + resource.Name.Replace("_sd/", "/");
                            Trace.Breadcrumb(message);
                        }
                        try
                        {
                            resource.EventResourceLoad(resource, loaded, reason);
                        }
                        catch (Exception e)
                        {
                            // Each callback exception is reported and the loop continues. penStack
                            // is collected but never read.
                            Crittercism.LogHandledException(e);
                            if (null == penStack)
                            {
                                penStack = string.Empty;
                            }
                            penStack += "Load Exception : ";
                            penStack += resource.Name;
                            penStack += " / ";
                            penStack += e;
                            penStack += "\r\n";
                        }
                    }
                }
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
            /// 로딩 완료된 상태.
            /// </summary>
            private readonly Loaded loaded = new Loaded();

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
            public Loaded Loaded { get { return this.loaded; } }

            /// <summary>
            /// Static Instance.
            /// </summary>
            public static Static Instance { get { return SyncState.Static.instance; } }
        } // SyncState.Static Class
    }
}
