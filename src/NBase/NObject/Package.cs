/*
 * Describes one downloadable asset bundle package and tracks the resources that draw on it.
 * Package implements Downloader.IDownload, so the downloader can fetch it through its URL, Path
 * and Sort, and reads the package's version and CRC back through GetAssetBundleInfo. Whether it is
 * downloaded or completed is answered by a replaceable IState object. Resources move through three
 * lists (waiting to load, loading, loaded), each created on first add and reset to null when
 * emptied. Loaded objects can also be cached by key. Container indexes packages by lowercased
 * path, and ResourceGroup keeps a count per group. Teardown is two-step: BeginDestroy marks the
 * package and EndDestroy later releases its references.
 */
#define DEBUG_LOG

using System;
using System.Collections.Generic;
using Swift.Infra;
using UnityEngine;

namespace NBase.NObject
{
    public class Package : Downloader.IDownload
    {
        public delegate void OnDownloadSuccess(Package package);

        public delegate void OnDownloadFailure(Package package, string error);

        /// <summary>
        /// Callback type that every IResource exposes as EventResourceLoad.
        /// </summary>
        public delegate void OnResourceLoad(IResource resource, bool success, string error);

        /// <summary>
        /// Cached root directory; it stays null until rootPath is first read. Because it is public
        /// and writable, assigning it before that first read replaces the default.
        /// </summary>
        public static string _rootPath = null;

        public static String rootPath
        {
            get
            {
                // Builds the default once, from Unity's persistent data path plus the AssetData
                // folder. For example, a persistentDataPath of /data/app gives
                // /data/app/AssetData/, and later reads return that cached string.
                return _rootPath ?? (_rootPath = (Application.persistentDataPath + "/AssetData/"));
            }
        }

        /// <summary>
        /// Only the path is normalised. It is lowercased so that Container.Insert, which keys by
        /// Path, matches Container.Search, which lowercases its query. A null path throws here;
        /// every other argument is stored as given, and DestroyWait starts false.
        /// </summary>
        public Package(string path, string url, IState state, int version, UInt32 crc, object pair, Downloader.Sort sort, Downloader.OnDownload downloadEvent, OnDownloadSuccess downloadSuccessEvent, OnDownloadFailure downloadFailureEvent)
        {
            this.Sort = sort;
            this.URL = url;
            this.Path = path.ToLower();
            this.State = state;
            this.EventOnDownload = downloadEvent;
            this.Version = version;
            this.CRC = crc;
            this.Pair = pair;
            this.DownloadSuccessEvent = downloadSuccessEvent;
            this.DownloadFailureEvent = downloadFailureEvent;
            this.DestroyWait = false;
        }

        /// <summary>
        /// First half of teardown. Trace.Assert checks that the package is not already marked, so
        /// two BeginDestroy calls without an EndDestroy between them trip the check.
        /// </summary>
        public void BeginDestroy()
        {
            Trace.Assert(!this.DestroyWait);
            this.DestroyWait = true;
        }

        /// <summary>
        /// Second half of teardown. It is valid only after BeginDestroy and while a State is still
        /// set. It clears the flag and drops the sort, URL, pair, state, callbacks and version/CRC.
        /// Path, AssetBundle, AssetBundleBuffer, the resource lists and cached assets are left as
        /// they are. Downloaded and Completed read State, so they must not be read after this call.
        /// </summary>
        public void EndDestroy()
        {
            Trace.Assert(this.DestroyWait);
            Trace.Assert(null != this.State);

            this.DestroyWait = false;
            this.Sort = null;
            this.URL = null;
            this.Pair = null;
            this.State = null;
            this.EventOnDownload = null;
            this.Version = 0;
            this.CRC = 0;
            this.Pair = null;
            this.DownloadSuccessEvent = null;
            this.DownloadFailureEvent = null;
        }

        public object Pair { get; private set; }

        public bool DestroyWait { get; private set; }

        /// <summary>
        /// Both flags come from the current State object, so they change whenever State is
        /// replaced.
        /// </summary>
        public bool Downloaded {
            get { return this.State.IsDownloaded(); }
        }

        public bool Completed
        {
            get { return this.State.IsCompleted(); }
        }

        /// <summary>
        /// Shared empty dictionary that supplies the enumerator for a Container that has never been
        /// filled or has been cleared; nothing here writes to it.
        /// </summary>
        protected static readonly Dictionary<string, Package> emptyContainer = new Dictionary<string, Package>();

        /// <summary>
        /// Path-keyed set of packages. The dictionary is allocated on the first Insert and
        /// discarded by Clear; while it is null, both enumerators fall back to the shared empty
        /// dictionary.
        /// </summary>
        public class Container : IEnumerable<KeyValuePair<string, Package>>
        {
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return tree == null ? emptyContainer.GetEnumerator() : tree.GetEnumerator();
            }

            private Dictionary<string, Package> tree = null;

            /// <summary>
            /// Keys by the package's Path, which is already lowercased. If a package with the same
            /// path is already registered, the new one is silently ignored and the first one stays.
            /// </summary>
            public void Insert(Package package)
            {
                if (null == this.tree)
                {
                    this.tree = new Dictionary<string, Package>();
                }

                var path = package.Path;
                if (this.tree.ContainsKey(path))
                {
                    return;
                }

                this.tree.Add(path, package);
            }

            /// <summary>
            /// Drops the whole dictionary instead of emptying it, so the next Insert allocates a
            /// fresh one.
            /// </summary>
            public void Clear()
            {
                this.tree = null;
            }

            /// <summary>
            /// Lowercases the query, so "UI/Icons" finds a package constructed with path
            /// "ui/icons". Returns null when nothing has been inserted or the path is absent.
            /// </summary>
            public Package Search(string path)
            {
                path = path.ToLower();

                Package package;
                return (null != this.tree && this.tree.TryGetValue(path, out package)) ? package : null;
            }

            /// <summary>
            /// Unlike Search, this does not lowercase the path, so the key must be passed in the
            /// stored lowercase form. An unknown key or an empty container does nothing.
            /// </summary>
            public void Remove(string path)
            {
                if (null != this.tree)
                {
                    this.tree.Remove(path);
                }
            }

            public IEnumerator<KeyValuePair<string, Package>> GetEnumerator()
            {
                return tree == null ? emptyContainer.GetEnumerator() : tree.GetEnumerator();
            }
        }

        /// <summary>
        /// Contract for one asset request against a package. Single separates requests whose result
        /// goes in UnityObject from those whose result goes in UnityObjects; the implementations in
        /// Resource throw when the slot that does not apply is assigned.
        /// </summary>
        public interface IResource
        {
            string Name { get; }

            Package Package { get; } //!< 어셋번들.

            object Pair { get; }     //!< AssetBundle.

            UInt32 Priority { get; set; }

            bool ReadOnly { get; } //!< change 안되는 리소스인지.

            bool DestroyWait { get; set; }

            OnResourceLoad EventResourceLoad { get; } //!< 로드결과를 리턴하는 이벤트.

            bool Single { get; } //!< 하나만 로드해주는 타입인지 검사.

            bool HD { get; } //!< HD 리소스 인지.

            //! 로드된 에셋의 타입.
            Type UnityObjectType { get; }

            //! 리소스.
            UnityEngine.Object UnityObject { get; set; }

            //! 리소스 배열.
            UnityEngine.Object[] UnityObjects { get; set; }

            ResourceGroup Group { get; set; }

            bool GroupSkip { get; set; }
        }

        #region ResourceGroup

        /// <summary>
        /// Counter for one numbered group of resources. Limit is fixed at construction, while Count
        /// starts at zero and is publicly settable; nothing in this class compares Count with
        /// Limit.
        /// </summary>
        public class ResourceGroup
        {
            public ResourceGroup(int groupNo, int limit)
            {
                this.GroupNo = groupNo;
                this.Limit = limit;
                this.Count = 0;
            }

            public int GroupNo { get; private set; }

            public int Limit { get; private set; }

            public int Count { get; set; }

            /// <summary>
            /// Maps group numbers to groups. Insert uses Dictionary.Add, so inserting a group
            /// number that is already present throws ArgumentException, unlike Package.Container,
            /// which ignores duplicates.
            /// </summary>
            public class Container
            {
                private Dictionary<int, ResourceGroup> tree = null;

                public void Clear()
                {
                    this.tree = null;
                }

                public void Insert(int groupNo, int limit)
                {
                    if (null == this.tree)
                    {
                        this.tree = new Dictionary<int, ResourceGroup>();
                    }

                    this.tree.Add(groupNo, new ResourceGroup(groupNo, limit));
                }

                /// <summary>
                /// Returns null both before any Insert (or after Clear) and when the number is
                /// unknown.
                /// </summary>
                public ResourceGroup Search(int groupNo)
                {
                    ResourceGroup group;
                    return (null != this.tree && this.tree.TryGetValue(groupNo, out group)) ? group : null;
                }
            }
        }

        #endregion

        #region State

        /// <summary>
        /// Base for package states. By default a state reports downloaded but not completed, and
        /// Load returns null. PostDownload and OnDownload throw unless overridden; the message
        /// names the state, so a call arriving in the wrong state shows which state received it.
        /// </summary>
        public abstract class IState
        {
            public abstract string Name { get; }

            public virtual bool IsDownloaded() { return true; }

            public virtual bool IsCompleted() { return false; }

            public abstract void Destroy(Package package);

            public virtual void PostDownload(Package package)
            {
                throw new Exception(string.Format("Wrong State {0} / PostDownload", this.Name));
            }

            public virtual void OnDownload(Package package, bool success, string error, bool cancel)
            {
                throw new Exception(string.Format("Wrong State {0} / OnDownload / {1} {2} {3}", this.Name, success, error, cancel));
            }

            public abstract void AsyncLoad(IResource resource);
            public abstract void Unload(IResource resource);

            public virtual UnityEngine.Object Load(Package package, string name)
            {
                return null;
            }
        }

        #endregion

        #region Pair

        public AssetBundle AssetBundle { get; set; }

        /// <summary>
        /// Version and CRC are set only by the constructor, zeroed by EndDestroy, and read by
        /// GetAssetBundleInfo.
        /// </summary>
        public Int32 Version { get; private set; }
        public UInt32 CRC { get; private set; }

        public byte[] AssetBundleBuffer { get; set; }

        #endregion

        #region Downloader.IDownload

        public Downloader.Sort Sort { get; private set; }

        public string URL { get; private set; }

        public string Path { get; private set; }

        public long Bytes { get; set; }

        /// <summary>
        /// Gives the downloader a static callback that reads version and CRC back from whichever
        /// IDownload it receives.
        /// </summary>
        public Downloader.GetAssetBundleInfo EventGetAssetBundleInfo
        {
            get
            {
                return GetAssetBundleInfo;
            }
        }

        #endregion

        #region Events

        public Downloader.OnDownload EventOnDownload { get; private set; }

        //! 다운로드가 완료시 호출됨.
        public OnDownloadSuccess DownloadSuccessEvent { get; private set; }

        //! 다운로드가 실패시 호출됨.
        public OnDownloadFailure DownloadFailureEvent { get; private set; }

        #endregion

        #region Resources

        //! 다운로드 상태.
        public IState State { get; set; }

        //! 로드 대기중인 리소스.
        private List<IResource> _loadWaitList = null;

        #region method

        /// <summary>
        /// An empty list is represented by null. Readers get the shared static empty list instead,
        /// so they can enumerate or count without null checks.
        /// </summary>
        public IEnumerable<IResource> LoadWaitAsEnumerable
        {
            get
            {
                return this._loadWaitList ?? _emptyLoadList;
            }
        }

        public int LoadWaitCount
        {
            get
            {
                return null == this._loadWaitList ? 0 : this._loadWaitList.Count;
            }
        }

        public IEnumerator<IResource> LoadWaitGetEnumerator()
        {
            return (null == this._loadWaitList) ? _emptyLoadList.GetEnumerator() : this._loadWaitList.GetEnumerator();
        }

        /// <summary>
        /// Allocates the list on first use. Duplicates are not checked, so the same resource can be
        /// queued twice.
        /// </summary>
        public void LoadWaitAdd(IResource resource)
        {
            if (null == this._loadWaitList)
            {
                this._loadWaitList = new List<IResource>();
            }
            this._loadWaitList.Add(resource);
        }

        /// <summary>
        /// Sets the list back to null, which LoadWaitCount reports as 0.
        /// </summary>
        public void LoadWaitClear()
        {
            this._loadWaitList = null;
        }

        /// <summary>
        /// Removes the first matching entry and returns whether it was present. If that leaves the
        /// list empty, the list goes back to null, so a non-null wait list always holds at least
        /// one entry.
        /// </summary>
        public bool LoadWaitRemove(IResource key)
        {
            if (null == this._loadWaitList)
            {
                return false;
            }

            var result = this._loadWaitList.Remove(key);

            if (this._loadWaitList.Count == 0)
            {
                this._loadWaitList = null;
            }

            return result;
        }

        /// <summary>
        /// Shared by the readers of all three resource lists; it has to stay empty, because every
        /// empty list hands out this same instance.
        /// </summary>
        private static readonly List<IResource> _emptyLoadList = new List<IResource>();

        #endregion

        //! 다운 로드중인 리소스.
        private List<IResource> _loadingList = null;

        #region method

        /// <summary>
        /// Resources currently loading, using the same null-means-empty scheme as the wait list.
        /// This list has no enumerator method and no clear method.
        /// </summary>
        public IEnumerable<IResource> LoadingAsEnumerable
        {
            get
            {
                return this._loadingList ?? _emptyLoadList;
            }
        }

        public int LoadingCount
        {
            get
            {
                return null == this._loadingList ? 0 : this._loadingList.Count;
            }
        }

        /// <summary>
        /// Allocates on first add; like the other lists, it does not reject duplicates.
        /// </summary>
        public void LoadingAdd(IResource resource)
        {
            if (null == this._loadingList)
            {
                this._loadingList = new List<IResource>();
            }
            this._loadingList.Add(resource);
        }

        public bool LoadingRemove(IResource key)
        {
            if (null == this._loadingList)
            {
                return false;
            }

            var result = this._loadingList.Remove(key);

            if (this._loadingList.Count == 0)
            {
                this._loadingList = null;
            }

            return result;
        }

        #endregion

        //! 로드 완료된 리소스.
        private List<IResource> _loadedList = null;

        #region method

        /// <summary>
        /// Resources that have finished loading, with the same lazy allocation, and with a null
        /// list returned to callers as the shared empty list.
        /// </summary>
        public IEnumerable<IResource> LoadedAsEnumerable
        {
            get
            {
                return this._loadedList ?? _emptyLoadList;
            }
        }

        public int LoadedCount
        {
            get
            {
                return null == this._loadedList ? 0 : this._loadedList.Count;
            }
        }

        public IEnumerator<IResource> LoadedGetEnumerator()
        {
            return (null == this._loadedList) ? _emptyLoadList.GetEnumerator() : this._loadedList.GetEnumerator();
        }

        public void LoadedAdd(IResource resource)
        {
            if (null == this._loadedList)
            {
                this._loadedList = new List<IResource>();
            }
            this._loadedList.Add(resource);
        }

        public void LoadedClear()
        {
            this._loadedList = null;
        }

        /// <summary>
        /// Removing the last entry resets the list to null, so LoadedCount then reports 0.
        /// </summary>
        public bool LoadedRemove(IResource key)
        {
            if (null == this._loadedList)
            {
                return false;
            }

            var result = this._loadedList.Remove(key);

            if (this._loadedList.Count == 0)
            {
                this._loadedList = null;
            }

            return result;
        }

        #endregion

        #region Assets

        /// <summary>
        /// Loaded objects cached by key. The dictionary is created on the first AddAsset and
        /// dropped by AssetsClear.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> _assetTree;

        public IEnumerable<KeyValuePair<string, UnityEngine.Object>> AssetsAsEnumerable
        {
            get
            {
                // When nothing is cached, each read allocates a new empty dictionary rather than
                // sharing one.
                return this._assetTree ?? new Dictionary<string, UnityEngine.Object>();
            }
        }

        public void AssetsClear()
        {
            this._assetTree = null;
        }

        /// <summary>
        /// Uses Dictionary.Add, so adding a key that is already cached throws ArgumentException.
        /// </summary>
        public void AddAsset(string key, UnityEngine.Object value)
        {
            if (null == this._assetTree)
            {
                this._assetTree = new Dictionary<string, UnityEngine.Object>();
            }

            this._assetTree.Add(key, value);
        }

        /// <summary>
        /// When no asset has ever been added, returns false and sets value to null.
        /// </summary>
        public bool TryGetAsset(string key, out UnityEngine.Object value)
        {
            if (null != this._assetTree)
            {
                return this._assetTree.TryGetValue(key, out value);
            }

            value = null;
            return false;
        }

        #endregion

        #endregion

        #region IFile

        /// <summary>
        /// Static so that EventGetAssetBundleInfo can hand it out without an instance target. A
        /// download that is not a Package gets version 0 and CRC 0.
        /// </summary>
        private static void GetAssetBundleInfo(Downloader.IDownload download, out Int32 version, out UInt32 crc)
        {
            var package = download as Package;
            if (null != package)
            {
                version = package.Version;
                crc = package.CRC;
            }
            else
            {
                version = 0;
                crc = 0;
            }
        }

        #endregion
    }
}
