/*
 * Defines request objects for text, audio, textures, fonts and GameObjects. Text is a plain
 * Downloader.IDownload fetched by URL, with no asset bundle info. TextAsset, AudioAsset, ObjectSet
 * and the AObject family implement Package.IResource against a Package. Single-object types keep
 * their result in UnityObject and expose it through a typed Value cast, while ObjectSet holds an
 * array in UnityObjects; assigning the slot a type does not use throws. GameObject adds pooling
 * state, parking its object under the resource pool root while inactive and detaching it again on
 * Active. Priority collects the load-priority constants.
 */
using System;

namespace NBase.NObject
{
    public class Resource
    {
        //! Text
        public class Text : Downloader.IDownload
        {
            public delegate void OnLoadSuccess(Text resource);
            public delegate void OnLoadFailure(Text resource, string error);

            /// <summary>
            /// Value starts null and Completed starts false. Both have public setters and are
            /// filled from outside this class. The sort, URL and download callback serve
            /// Downloader.IDownload.
            /// </summary>
            public Text(string url, object pair,
                Downloader.Sort sort, Downloader.OnDownload downloadEvent,
                OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, uint priority)
            {
                this.Sort = sort;
                this.URL = url;
                this.EventOnDownload = downloadEvent;

                this.Pair = pair;
                this.Priority = priority;
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
                this.Value = null;
                this.Completed = false;
            }

            #region 공통

            //! 리소스 데이터(어셋번들).
            public object Pair { get; private set; }

            //! 로드 우선순위.
            public uint Priority { get; set; }

            //! 로딩 완료여부.
            public bool Completed { get; set; }
            
            //! text data.
            public String Value { get; set; }
            #endregion

            #region Downloader.IDownload

            public Downloader.Sort Sort { get; private set; }

            public string URL { get; private set; }

            public long Bytes { get; set; }

            public Downloader.GetAssetBundleInfo EventGetAssetBundleInfo
            {
                get
                {
                    // Text는 AssetBundle이 필요치 않음.
                    return null;
                }
            }

            #endregion

            #region Events

            public Downloader.OnDownload EventOnDownload { get; private set; }

            public OnLoadSuccess LoadSuccessEvent { get; private set; }

            public OnLoadFailure LoadFailureEvent { get; private set; }

            #endregion
        }


        //! TextAsset
        public class TextAsset : Package.IResource
        {
            public delegate void OnLoadSuccess(TextAsset resource);
            public delegate void OnLoadFailure(TextAsset resource, string error);

            public TextAsset(string name, Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent,
                OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, uint priority = 1000)
            {
                // ".txt" is appended when remote resources are enabled or when a branch define
                // flag read from Logic.NBranch is set, so a table named "item" is requested as
                // "item.txt". Otherwise the name is used as given. The default priority of 1000
                // equals Priority.Normal.
                if (Static.Instance.RemoteResource || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
                {
                    this.Name = name + ".txt";
                }
                else
                {
                    this.Name = name;
                }

                this.Package = package;
                this.Pair = pair;
                this.EventResourceLoad = resourceLoadEvent;
                this.Priority = priority;
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
                this.Completed = false;
                this.UnityObject = null;
                this.DestroyWait = false;
            }

            #region 공통

            //! 리소스 데이터(어셋번들).
            public object Pair { get; private set; }

            //! 로드 우선순위.
            public uint Priority { get; set; }

            //! 로딩 완료여부.
            public bool Completed { get; set; }
            
            //! text data.
            public UnityEngine.TextAsset Value {
                get
                {
                    // The as cast yields null when UnityObject holds some other type, so Value can
                    // be null even after an object was stored.
                    return null == this.UnityObject ? null : this.UnityObject as UnityEngine.TextAsset;
                }
            }

            #endregion

            #region IResource

            public Package Package { get; private set; }

            public string Name { get; private set; }

            /// <summary>
            /// Text assets are fixed as read-only, non-HD and single-object; none of these can vary
            /// per instance.
            /// </summary>
            public bool ReadOnly
            {
                get
                {
                    return true;
                }
            }

            public bool HD 
            {
                get
                {
                    return false;
                }
            }

            public bool DestroyWait { get; set; }

            public Package.OnResourceLoad EventResourceLoad { get; private set; }

            public bool Single
            {
                get
                {
                    return true;
                }
            }

            //! 로드된 에셋의 타입.
            public Type UnityObjectType
            {
                get
                {
                    return typeof(UnityEngine.TextAsset);
                }
            }

            //! 리소스.
            public UnityEngine.Object UnityObject { get; set; }

            //! 리소스 배열.
            public UnityEngine.Object[] UnityObjects
            {
                get
                {
                    return null;
                }
                // A single-object resource has no array slot. Reads give null, and any assignment,
                // even null, throws.
                set
                {
                    throw new Exception("Wrong Type");
                }
            }

            #endregion

            #region Events


            public OnLoadSuccess LoadSuccessEvent { get; private set; }

            public OnLoadFailure LoadFailureEvent { get; private set; }

            public Package.ResourceGroup Group { get; set; }

            public bool GroupSkip { get; set; }

            #endregion
        }



        public class AudioAsset : Package.IResource
        {
            public delegate void OnLoadSuccess(AudioAsset resource);
            public delegate void OnLoadFailure(AudioAsset resource, string error);

            public AudioAsset(string name, Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent,
                OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, uint priority = 1000)
            {
                // The suffix depends on the package's current state object, compared by reference
                // with the SyncState singleton's Init and Loaded instances. In those two states
                // the name is kept, and in any other state ".mp3" is appended, so "bgm" becomes
                // "bgm.mp3". package must be non-null because its State is read here.
                if (NBase.NProcess.NPerform.NPackage.SyncState.Static.Instance.Init == package.State || NBase.NProcess.NPerform.NPackage.SyncState.Static.Instance.Loaded == package.State)
                {
                    this.Name = name;
                }
                else
                {
                    this.Name = name + ".mp3";
                }

                this.Package = package;
                this.Pair = pair;
                this.Priority = priority;
                this.EventResourceLoad = resourceLoadEvent;
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
                this.Completed = false;
                this.UnityObject = null;
                this.DestroyWait = false;
            }

            #region 공통

            //! 리소스 데이터(어셋번들).
            public object Pair { get; private set; }

            //! 로드 우선순위.
            public uint Priority { get; set; }

            //! 로딩 완료여부.
            public bool Completed { get; set; }

            public UnityEngine.AudioClip Value
            {
                get
                {
                    // Returns null when nothing is loaded yet or when the stored object is not an
                    // AudioClip.
                    return null == this.UnityObject ? null : this.UnityObject as UnityEngine.AudioClip;
                }
            }

            #endregion

            #region IResource

            public Package Package { get; private set; }

            public string Name { get; private set; }

            public bool ReadOnly
            {
                get
                {
                    return true;
                }
            }

            public bool HD
            {
                get
                {
                    return false;
                }
            }

            public bool DestroyWait { get; set; }

            public Package.OnResourceLoad EventResourceLoad { get; private set; }

            public bool Single
            {
                get
                {
                    return true;
                }
            }

            //! 로드된 에셋의 타입.
            public Type UnityObjectType
            {
                get
                {
                    return typeof(UnityEngine.AudioClip);
                }
            }

            //! 리소스.
            public UnityEngine.Object UnityObject { get; set; }

            //! 리소스 배열.
            public UnityEngine.Object[] UnityObjects
            {
                get
                {
                    return null;
                }
                // Like TextAsset, audio is single-object, so assigning an array always throws.
                set
                {
                    throw new Exception("Wrong Type");
                }
            }

            #endregion

            #region Events


            public OnLoadSuccess LoadSuccessEvent { get; private set; }

            public OnLoadFailure LoadFailureEvent { get; private set; }

            public Package.ResourceGroup Group { get; set; }

            public bool GroupSkip { get; set; }

            #endregion
        }


        //! ObjectSet.
        public class ObjectSet : Package.IResource
        {
            public delegate void OnLoadSuccess(ObjectSet resource);
            public delegate void OnLoadFailure(ObjectSet resource, string error);

            /// <summary>
            /// Takes no name: Name is always the empty string, and results are held only in
            /// UnityObjects, which starts null.
            /// </summary>
            public ObjectSet(Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent,
                OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, uint priority = 1000)
            {
                this.Package = package;
                this.Pair = pair;
                this.Priority = priority;
                this.EventResourceLoad = resourceLoadEvent;
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
                this.Completed = false;
                this.UnityObjects = null;
                this.DestroyWait = false;
            }

            #region 공통

            //! 리소스 데이터(어셋번들).
            public object Pair { get; private set; }

            //! 로드 우선순위.
            public uint Priority { get; set; }

            //! 로딩 완료여부.
            public bool Completed { get; set; }
            #endregion

            #region IResource



            public Package Package { get; private set; }

            public string Name
            {
                get
                {
                    return string.Empty;
                }
            }

            public bool ReadOnly
            {
                get
                {
                    return true;
                }
            }

            public bool DestroyWait { get; set; }

            public Package.OnResourceLoad EventResourceLoad { get; private set; }

            /// <summary>
            /// False here, unlike every other resource type in this file, which marks results as
            /// going into UnityObjects.
            /// </summary>
            public bool Single
            {
                get
                {
                    return false;
                }
            }

            public bool HD
            {
                get
                {
                    return false;
                }
            }

            //! 로드된 에셋의 타입.
            public Type UnityObjectType
            {
                // No single asset type is declared for a set, so this returns null.
                get
                {
                    return null;
                }
            }

            //! 리소스.
            public UnityEngine.Object UnityObject
            {
                get
                {
                    return null;
                }
                // The set has no single-object slot. Reads give null and any assignment throws.
                set
                {
                    throw new Exception("Wrong Type");
                }
            }

            //! 리소스 배열.
            public UnityEngine.Object[] UnityObjects { get; set; }

            #endregion

            #region Events


            public OnLoadSuccess LoadSuccessEvent { get; private set; }

            public OnLoadFailure LoadFailureEvent { get; private set; }

            public Package.ResourceGroup Group { get; set; }

            public bool GroupSkip { get; set; }

            #endregion
        }

        #region AObject

        //! 에셋.
        public abstract class AObject : Package.IResource
        {
            /// <summary>
            /// Common base for single-object assets; subclasses fix UnityObjectType and add a typed
            /// Value and callbacks. Unlike the other resource types, Pair here has a public setter,
            /// and readOnly and hd are chosen per instance. Single is always true.
            /// </summary>
            public AObject(string name, Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent, bool readOnly, bool hd, uint priority = 1000)
            {
                this.Name = name;
                this.Package = package;
                this.Pair = pair;
                this.Priority = priority;
                this.EventResourceLoad = resourceLoadEvent;
                this.Completed = false;
                this.ReadOnly = readOnly;
                this.UnityObject = null;
                this.DestroyWait = false;
                this.HD = hd;
            }

            #region 공통

            //! 리소스 데이터(어셋번들).
            public object Pair { get; set; }

            //! 로드 우선순위.
            public uint Priority { get; set; }

            //! 로딩 완료여부.
            public bool Completed { get; set; }
            #endregion

            #region IResource

            public bool HD { get; private set; }

            public Package Package { get; private set; }

            public string Name { get; private set; }

            public bool ReadOnly { get; private set; }

            public bool DestroyWait { get; set; }

            public Package.OnResourceLoad EventResourceLoad { get; private set; }

            public bool Single
            {
                get
                {
                    return true;
                }
            }

            public abstract Type UnityObjectType { get; }

            //! 리소스.
            public UnityEngine.Object UnityObject { get; set; }

            //! 리소스 배열.
            public UnityEngine.Object[] UnityObjects
            {
                get
                {
                    return null;
                }
                set
                {
                    throw new Exception("Wrong Type");
                }
            }

            #endregion

            #region AObject

            public Package.ResourceGroup Group { get; set; }

            public bool GroupSkip { get; set; }

            #endregion
        }

        #endregion

        #region GameObject

        //! 에셋 GameObject.
        public class GameObject : Resource.AObject
        {
            /// <summary>
            /// Static counter shared by every GameObject resource. Each constructor call takes its
            /// current value as Index and then increments it, so the first three instances get 0, 1
            /// and 2.
            /// </summary>
            static int s_index = 0;

            /// <summary>
            /// hd defaults to true here, whereas Texture and Font always pass false.
            /// </summary>
            public GameObject(string name, Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent,
                OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, bool readOnly, bool hd = true, uint priority = 1000)
                : base(name, package, pair, resourceLoadEvent, readOnly, hd, priority)
            {
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
                Index = s_index;
                s_index++;
            }

            public int Index { get; private set; }
            //! 로드된 리소스 데이터.
            public UnityEngine.GameObject Value
            {
                get
                {
                    // Hides the object while the resource is inactive and attached to a pooled
                    // asset. In that case Value is null even though UnityObject still holds the
                    // object. An inactive resource without a PoolingAsset still exposes its
                    // object.
                    if (false == this.active && null != PoolingAsset)
                        return null;

                    return null == this.UnityObject ? null : this.UnityObject as UnityEngine.GameObject;
                }
            }

            public delegate void OnLoadSuccess(GameObject resource);
            public delegate void OnLoadFailure(GameObject resource, string error);

            /// <summary>
            /// These callbacks have public setters, unlike the other resource types, so they can be
            /// swapped after construction.
            /// </summary>
            public OnLoadSuccess LoadSuccessEvent { get; set; }

            public OnLoadFailure LoadFailureEvent { get; set; }

            //! 로드된 에셋의 타입.
            public override Type UnityObjectType
            {
                get
                {
                    return typeof(UnityEngine.GameObject);
                }
            }

            #region Private

            //! 액티브 여부.
            private bool active = true;

            //! null이 아니면 NObject.Asset 객체로 복귀 가능.
            public NObject.NFlyweight.Asset PoolingAsset { get; set; }
            
            //! true이면 poolingAsset을 복귀할 수 없다.
            public bool Pooling { get; set; }

            //! 활성화.
            public void Active()
            {
                // active must be set first, because Value returns null while the resource is
                // inactive and pooled. Reading Value before this line would then dereference null.
                // A loaded GameObject is required. It is then shown, detached to the scene root,
                // and marked completed.
                this.active = true;
                this.Value.SetActive(true);

                var transform = this.Value.transform;
                transform.parent = null;

                this.Completed = true;
            }

            /// <summary>
            /// Tick passed to the last InActive call; it stays 0 until the first one.
            /// </summary>
            public int InActiveTick { get; private set; }

            //! 비활성화.
            public void InActive(int tick)
            {
                // Does nothing when there is no object to hide. That includes a resource that is
                // already inactive and pooled, since Value is null then.
                if (null == this.Value)
                {
                    return;
                }

                // Reparents under the resource pool's GameObject root and hides the object. active
                // is cleared only after these lines because Value is read here and could turn null
                // afterwards. InActiveTick records the tick passed in.
                var transform = this.Value.transform;
                transform.parent = Static.Instance.ResourcePool.GameObject.GameObject.transform;
                this.Value.SetActive(false);
                this.active = false;
                this.Completed = false;
                this.InActiveTick = tick;
            }
            #endregion
        }

        #endregion

        #region Texture

        //! Texture.
        public class Texture : AObject
        {
            /// <summary>
            /// Always non-HD. Value casts to Texture2D, so any other texture type yields null.
            /// </summary>
            public Texture(string name, Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent, OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, bool readOnly, uint priority = 1000)
                : base(name, package, pair, resourceLoadEvent, readOnly, false, priority)
            {
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
            }

            //! 로드된 리소스 데이터.
            public UnityEngine.Texture2D Value
            {
                get
                {
                    return null == this.UnityObject ? null : this.UnityObject as UnityEngine.Texture2D;
                }
            }

            public delegate void OnLoadSuccess(Texture resource);
            public delegate void OnLoadFailure(Texture resource, string error);

            public OnLoadSuccess LoadSuccessEvent { get; private set; }

            public OnLoadFailure LoadFailureEvent { get; private set; }

            //! 로드된 에셋의 타입.
            public override Type UnityObjectType
            {
                get
                {
                    return typeof(UnityEngine.Texture2D);
                }
            }
        }
        
        #endregion

        public class Font : AObject
        {
            /// <summary>
            /// Fixed as read-only and non-HD; only the name, package, pair, callbacks and priority
            /// vary.
            /// </summary>
            public Font(string name, Package package,
                object pair, Package.OnResourceLoad resourceLoadEvent, OnLoadSuccess loadSuccessEvent, OnLoadFailure loadFailureEvent, uint priority = 1000)
                : base(name, package, pair, resourceLoadEvent, true, false, priority)
            {
                this.LoadSuccessEvent = loadSuccessEvent;
                this.LoadFailureEvent = loadFailureEvent;
            }

            //! 로드된 리소스 데이터.
            public UnityEngine.Font Value {
                get { return this.UnityObject == null ? null : this.UnityObject as UnityEngine.Font; }
            }

            public delegate void OnLoadSuccess(Font resource);
            public delegate void OnLoadFailure(Font resource, string error);

            public OnLoadSuccess LoadSuccessEvent { get; private set; }

            public OnLoadFailure LoadFailureEvent { get; private set; }

            //! 로드된 에셋의 타입.
            public override Type UnityObjectType
            {
                get
                {
                    return typeof(UnityEngine.Font);
                }
            }
        }

        #region IResource

        /// <summary>
        /// 로드 우선순위.
        /// </summary>
        public static class Priority
        {
            /// <summary>
            /// Mostly 100 apart, except NPC at 950, which sits between Monster and Normal. The
            /// constructors' default priority of 1000 equals Normal.
            /// </summary>
            public const uint Table          = 0;       //! 0000 번 그룹, 테이블.
            public const uint UISound        = 100;     //! 0100 번 그룹, UI 사운드.
            public const uint UI             = 200;     //! 0200 번 그룹, UI 
            public const uint Icon           = 300;     //! 0300 번 그룹, Icons.
            public const uint World          = 400;     //! 0400 번 그룹, 지형.
            public const uint Nameplate      = 500;     //! 0500 번 그룹, Nameplate.
            public const uint Me             = 600;     //! 0600 번 그룹, 자캐.
            public const uint MyPet          = 700;     //! 0700 번 그룹, 내 펫.
            public const uint MyEffect       = 800;     //! 0800 번 그룹, 내 이펙트.
            public const uint Monster        = 900;     //! 0900 번 그룹, 몬스터.
            public const uint NPC            = 950;     //! 0950 번 그룹, NPC.
            public const uint Normal         = 1000;    //! 1000 번 그룹, 일반, (DamageNumber, HpBar 포함)
            public const uint OtherPlayer    = 1100;    //! 1100 번 그룹, 타캐.
            public const uint OtherPlayerPet = 1200;    //! 1200 번 그룹, 타캐펫.
            public const uint OtherEffect    = 1300;    //! 1300 번 그룹, 타캐 이펙트.
        }

        #endregion
    }
}
