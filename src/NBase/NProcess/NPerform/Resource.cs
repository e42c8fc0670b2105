/*
 * Builds resource load requests and starts them. Text fetched by URL goes to the shared
 * Downloader, while assets inside packages become typed resource objects handed to their package
 * state's AsyncLoad. Overloads that take an asset find its package through Package.Search, and in
 * local mode they load by the asset's Path instead of its Name. Each request carries one of the
 * private callbacks below, which marks it Completed and calls the caller's success or failure
 * event. GameObject loads can be capped per group registered with RegistGroup or reused from the
 * shared ResourcePool, and Unload undoes both before handing the resource to its package state.
 */
using UnityEngine;
using System;
using IO = System.IO;


using NObject = NBase.NObject;

namespace NBase.NProcess.NPerform
{
	/// <summary>
	/// Holds no state besides the textureQuality field; groups, pools and the downloader live on
	/// NBase.NObject.Static.Instance.
	/// </summary>
	public static class Resource
	{
		/// <summary>
		/// Marked Obsolete, so any code that uses it gets a compiler warning.
		/// </summary>
		[Obsolete("deprecated")]
		public static int textureQuality = 1;
		
		/// <summary>
		/// グループ初期化
		/// </summary>
		public static void InitialGroup()
		{
			// Clears every registered group with its limit and count. Resources loaded earlier
			// still hold their Group object, and Unload decrements that object, not any group
			// registered afterwards.
			NBase.NObject.Static.Instance.ResourceGroupContainer.Clear();
		}
		
		/// <summary>
		/// グループ登録
		/// </summary>
		/// <param name='groupNo'>
		/// グループ番号
		/// </param>
		/// <param name='limit'>
		/// 制限
		/// </param>
		public static void RegistGroup(int groupNo, int limit)
		{
			// The limit is read by the group-number overload of AsyncLoadGameObject, which starts
			// no new loads once a group's Count reaches it.
			NBase.NObject.Static.Instance.ResourceGroupContainer.Insert(groupNo, limit);
		}
		
		/// <summary>
		/// パッケージの中のAssetにあるテキストを読み込み
		/// </summary>
		/// <param name='url'>
		/// パス
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="sort">
		/// ソート
		/// </param>
		/// <param name="loadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="loadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.Text AsyncLoadText(string url, object pair = null, NObject.Downloader.Sort sort = null, NObject.Resource.Text.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.Text.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// A null sort falls back to the Default sort of the shared DownloadSortContainer.
			if(sort == null)
			{
				sort = NBase.NObject.Static.Instance.DownloadSortContainer.Default;
			}
			
			// Unlike the package-based loads, this needs no package: the request goes to the
			// Downloader, with OnDownloadText as its completion callback.
			NObject.Resource.Text resource = new NObject.Resource.Text(url, pair, sort, OnDownloadText, loadSuccessEvent, loadFailureEvent, priority);
			NBase.NObject.Static.Instance.Downloader.AddDownload(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetにあるテキストを読み込み
		/// </summary>
		/// <param name='url'>
		/// パス
		/// </param>
		/// <param name='package'>  
		/// パッケージ
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="loadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="loadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.TextAsset AsyncLoadTextAsset(string url, NObject.Package package, object pair = null, NObject.Resource.TextAsset.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.TextAsset.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// ロード開始
			NObject.Resource.TextAsset resource = new NObject.Resource.TextAsset(url, package, pair, OnPackageResourceLoadTextAsset, loadSuccessEvent, loadFailureEvent, priority);
			package.State.AsyncLoad(resource);
			// The resource is returned at once; its result arrives later through
			// OnPackageResourceLoadTextAsset.
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetからフォントを読み込み
		/// </summary>
		/// <param name='assetFlyweight'>
		/// アセット
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="downloadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="downloadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.Font AsyncLoadFont(NObject.NFlyweight.Asset assetFlyweight, object pair = null, NObject.Resource.Font.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.Font.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// パッケージ先を探す。
			NObject.Package package = NProcess.NPerform.Package.Search(assetFlyweight);
			// Package.Search returns null only in remote mode without the Define flag, when the
			// bundle is not registered; the caller then gets null instead of a resource.
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path);
				}
				
				return null;
			}
			// Font loads also require the package's Downloaded flag. A package that is not yet
			// downloaded yields null, nothing is queued and no callback fires.
			if(package.Downloaded == false)
			{
				return null;
			}
			
			string name = assetFlyweight.Name;
			// In remote mode the asset is addressed inside its bundle by Name; in local mode it is
			// addressed by its full Path.
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}

			// ロード開始
			NObject.Resource.Font resource = new NObject.Resource.Font(name, package, pair, OnPackageResourceLoadFont, loadSuccessEvent, loadFailureEvent, priority);
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetから音楽を読み込み
		/// </summary>
		/// <param name='assetFlyweight'>
		/// アセット
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="downloadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="downloadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.AudioAsset AsyncLoadAudioAsset(NObject.NFlyweight.Asset assetFlyweight, object pair = null, NObject.Resource.AudioAsset.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.AudioAsset.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// パッケージ先を探す。
			NObject.Package package = NProcess.NPerform.Package.Search(assetFlyweight);
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path);
				}
				
				return null;
			}
			// As with fonts, audio from a package not yet Downloaded returns null without queuing.
			if(package.Downloaded == false)
			{
				return null;
			}
			
			string name = assetFlyweight.Name;
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}

			// ロード開始
			NObject.Resource.AudioAsset resource = new NObject.Resource.AudioAsset(name, package, pair, OnPackageResourceLoadAudioAsset, loadSuccessEvent, loadFailureEvent, priority);
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetからオブジェクトを読み込み
		/// グループ制限有り
		/// </summary>
		/// <param name='groupNo'>
		/// グループ番号
		/// </param>
		/// <param name='assetFlyweight'>
		/// アセット
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="loadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="loadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.GameObject AsyncLoadGameObject(int groupNo, NObject.NFlyweight.Asset assetFlyweight, object pair = null, NObject.Resource.GameObject.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.GameObject.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// パッケージ先を探す。
			NObject.Package package = NProcess.NPerform.Package.Search(assetFlyweight);
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path);
				}
				
				return null;
			}
			
			string name = assetFlyweight.Name;
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}

			// ロード開始
			NObject.Resource.GameObject resource = new NObject.Resource.GameObject(name, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, false, true, priority);
			
			// グループの有無
			NObject.Package.ResourceGroup group = NBase.NObject.Static.Instance.ResourceGroupContainer.Search(groupNo);
			// An unregistered groupNo is only logged, and the load starts with no group, so no
			// limit applies and Unload changes no count for it.
			if(group == null)
			{
				// ここに来る場合はコードでミス発生してる
				UnityEngine.Debug.Log("NotExist Resource Group : " + assetFlyweight.Path + "/" + groupNo);
				package.State.AsyncLoad(resource);
				return resource;
			}
			
			// Once Count reaches Limit, the resource is flagged GroupSkip and returned without
			// ever going to AsyncLoad. For example, with Limit 3 and three loads still held, a
			// fourth returns at once and its callbacks never fire.
			if(group.Count >= group.Limit)
			{
				// 制限を超えているので止める
				resource.GroupSkip = true;
				return resource;
			}
			
			// 実際のロード処理呼び
			resource.Group = group;
			resource.GroupSkip = false;
			group.Count ++;
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetからオブジェクトを読み込み
		/// プール指定有り
		/// </summary>
		public static NObject.Resource.GameObject AsyncLoadGameObject(NObject.NFlyweight.Asset assetFlyweight, object pair = null, NObject.Resource.GameObject.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.GameObject.OnLoadFailure loadFailureEvent = null, bool pooling = false, uint priority = 1000, bool readOnly = false)
		{
			// パッケージ先を探す。
			NObject.Package package = NProcess.NPerform.Package.Search(assetFlyweight);
			// Every asset overload reaches this null branch only in remote mode without the Define
			// flag, per Package.Search.
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path);
				}
				
				return null;
			}

			string name = assetFlyweight.Name;
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}
			
			// プールしない？
			if(!pooling)
			{
				// ロード開始
				NObject.Resource.GameObject obj = new NObject.Resource.GameObject(name, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, readOnly, true, priority);
				package.State.AsyncLoad(obj);
				return obj;
			}
			
			// プールされているか？
			NObject.Resource.GameObject gameObject = NBase.NObject.Static.Instance.ResourcePool.GameObject.Dequeue(assetFlyweight);
			if(gameObject != null)
			{
				gameObject.Pair = pair;
				gameObject.LoadSuccessEvent = loadSuccessEvent;
				gameObject.LoadFailureEvent = loadFailureEvent;
				gameObject.PoolingAsset = assetFlyweight;
				return gameObject;
			}
			
			// ロード開始
			gameObject = new NObject.Resource.GameObject(name, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, readOnly, true, priority);
			// A non-null PoolingAsset makes Unload return the loaded object to the pool instead of
			// unloading it from the package.
			gameObject.PoolingAsset = assetFlyweight;
			package.State.AsyncLoad(gameObject);
			return gameObject;
		}
		
		/// <summary>
		/// SDのアセット
		/// なければHDアセットを使う
		/// </summary>
		/// <param name="assetFlyweight"></param>
		/// <param name="assetFlyweightSD"></param>
		/// <param name="pair"></param>
		/// <param name="loadSuccessEvent"></param>
		/// <param name="loadFailureEvent"></param>
		/// <param name="pooling"></param>
		/// <param name="priority"></param>
		public static NObject.Resource.GameObject AsyncLoadGameObject(NObject.NFlyweight.Asset assetFlyweight, NObject.NFlyweight.Asset assetFlyweightSD, object pair = null, NObject.Resource.GameObject.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.GameObject.OnLoadFailure loadFailureEvent = null, bool pooling = false, uint priority = 1000)
		{
			bool isHD = false;
			NObject.Package package = null;
			
			// パッケージ先を探す。
			package = NProcess.NPerform.Package.Search(assetFlyweightSD);
			if(package == null)
			{
				package = NProcess.NPerform.Package.Search(assetFlyweight);
				isHD = true;
			}
			
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path + " and " + assetFlyweightSD.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path + " and " + assetFlyweightSD.Path);
				}

				return null;
			}
			
			if(isHD == false)
			{
				// From here on assetFlyweight is the asset that was actually resolved, so name,
				// pool key and PoolingAsset all refer to the SD asset unless it fell back to HD.
				assetFlyweight = assetFlyweightSD;
			}

			string name = assetFlyweight.Name;
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}

			// プールしない？
			if(!pooling)
			{
				// ロード開始
				NObject.Resource.GameObject obj = new NObject.Resource.GameObject(name, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, false, isHD, priority);
				package.State.AsyncLoad(obj);
				return obj;
			}
			
			// プールされているか？
			NObject.Resource.GameObject gameObject = NBase.NObject.Static.Instance.ResourcePool.GameObject.Dequeue(assetFlyweight);
			if(gameObject != null)
			{
				gameObject.Pair = pair;
				gameObject.LoadSuccessEvent = loadSuccessEvent;
				gameObject.LoadFailureEvent = loadFailureEvent;
				gameObject.PoolingAsset = assetFlyweight;
				return gameObject;
			}
			
			// ロード開始
			gameObject = new NObject.Resource.GameObject(name, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, false, isHD, priority);
			gameObject.PoolingAsset = assetFlyweight;
			package.State.AsyncLoad(gameObject);
			return gameObject;
		}
		
		/// <summary>
		/// 読み取り専用のオブジェクト
		/// やり取りで親子それから座標の変更ができない
		/// メリットはinstantiateしないのでメモリを抑えることができるのと
		/// 生成もinstantiateが入らないので生成速度に難があるオブジェクトを作る時に使う
		/// </summary>
		public static NObject.Resource.GameObject AsyncLoadReadOnlyGameObject(NObject.NFlyweight.Asset assetFlyweight, object pair = null, NObject.Resource.GameObject.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.GameObject.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// パッケージ先を探す。
			NObject.Package package = NProcess.NPerform.Package.Search(assetFlyweight);
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path);
				}
				
				return null;
			}

			// Compared with the pooling overload called with pooling off, the only difference is
			// the readOnly argument, which is true here.
			string name = assetFlyweight.Name;
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}
			
			// ロード開始
			NObject.Resource.GameObject resource = new NObject.Resource.GameObject(name, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, true, true, priority);
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetからオブジェクトを読み込み
		/// </summary>
		/// <param name='url'>
		/// パス
		/// </param>
		/// <param name='package'>
		/// パッケージ
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="loadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="loadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.GameObject AsyncLoadGameObject(string url, NObject.Package package, object pair = null, NObject.Resource.GameObject.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.GameObject.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// The resource is built before the null check. With a null package the caller still
			// gets an object that was never queued, and no callback fires for it.
			NObject.Resource.GameObject resource = new NObject.Resource.GameObject(url, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, false, true, priority);
			
			if(package == null)
			{
				Swift.Infra.Trace.Breadcrumb("Package is null. " + url);
				UnityEngine.Debug.LogError("Package is null. " + url);
				return resource;
			}
			
			// ロード開始
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルの中のAssetからテクスチャを読み込み
		/// </summary>
		public static NObject.Resource.Texture AsyncLoadTexture(string url, NObject.Package package, object pair = null, NObject.Resource.Texture.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.Texture.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// ロード開始
			NObject.Resource.Texture resource = new NObject.Resource.Texture(url, package, pair, OnPackageResourceLoadTexture, loadSuccessEvent, loadFailureEvent, true, priority);
			
			// As in the GameObject overload, a null package returns an unqueued resource rather
			// than null.
			if(package == null)
			{
				Swift.Infra.Trace.Breadcrumb("Package is null. " + url);
				UnityEngine.Debug.LogError("Package is null. " + url);
				return resource;
			}
			
			// ロード開始
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		
		/// <summary>
		/// アセットバンドルの中のAssetからテクスチャを読み込み
		/// </summary>
		/// <param name='url'>
		/// パス
		/// </param>
		/// <param name='package'>
		/// パッケージ
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="loadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="loadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.Texture AsyncLoadTexture(NObject.NFlyweight.Asset assetFlyweight, object pair = null, NObject.Resource.Texture.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.Texture.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// パッケージ先を探す。
			NObject.Package package = NProcess.NPerform.Package.Search(assetFlyweight);
			if(package == null)
			{
				if(assetFlyweight == null)
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : assetFlyweight is null");
					UnityEngine.Debug.LogError("NotExist Package : assetFlyweight is null");
				}
				else
				{
					Swift.Infra.Trace.Breadcrumb("NotExist Package : " + assetFlyweight.Path);
					UnityEngine.Debug.LogError("NotExist Package : " + assetFlyweight.Path);
				}
				
				return null;
			}

			// Unlike fonts and audio, textures and GameObjects do not check package.Downloaded;
			// the package state's AsyncLoad receives the request at whatever stage the package is
			// in.
			string name = assetFlyweight.Name;
			if(!NBase.NObject.Static.Instance.RemoteResource)
			{
				name = assetFlyweight.Path;
			}
			
			// ロード開始
			NObject.Resource.Texture resource = new NObject.Resource.Texture(name, package, pair, OnPackageResourceLoadTexture, loadSuccessEvent, loadFailureEvent, true, priority);
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// 読み取り専用のオブジェクト
		/// やり取りで親子それから座標の変更ができない
		/// メリットはinstantiateしないのでメモリを抑えることができるのと
		/// 生成もinstantiateが入らないので生成速度に難があるオブジェクトを作る時に使う
		/// </summary>
		public static NObject.Resource.GameObject AsyncLoadReadOnlyGameObject(string url, NObject.Package package, object pair = null, NObject.Resource.GameObject.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.GameObject.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// ロード開始
			NObject.Resource.GameObject resource = new NObject.Resource.GameObject(url, package, pair, OnPackageResourceLoadGameObject, loadSuccessEvent, loadFailureEvent, true, true, priority);
			
			// The unqueued resource is returned so the caller always gets a non-null object from
			// this overload.
			if(package == null)
			{
				Swift.Infra.Trace.Breadcrumb("NotExist Package : " + url);
				UnityEngine.Debug.LogError("NotExist Package : " + url);
				return resource;
			}
			
			// ロード開始
			package.State.AsyncLoad(resource);
			return resource;
		}
		
		/// <summary>
		/// アセットバンドルを全て読み込んでオブジェクトとして返す
		/// </summary>
		/// <param name='url'>
		/// </param>
		/// <param name='package'>
		/// パッケージ
		/// </param>
		/// <param name="pair">
		/// 対となるオブジェクト
		/// </param>
		/// <param name="downloadSuccessEvent">
		/// 成功コールバック
		/// </param>
		/// <param name="downloadFailureEvent">
		/// 失敗コールバック
		/// </param>
		public static NObject.Resource.ObjectSet AsyncLoadObjectSet(NObject.Package package, object pair = null, NObject.Resource.ObjectSet.OnLoadSuccess loadSuccessEvent = null, NObject.Resource.ObjectSet.OnLoadFailure loadFailureEvent = null, uint priority = 1000)
		{
			// ロード開始
			NObject.Resource.ObjectSet resource = new NObject.Resource.ObjectSet(package, pair, OnPackageResourceLoadObjectSet, loadSuccessEvent, loadFailureEvent, priority);
			package.State.AsyncLoad(resource);
			// ObjectSet is built from the package alone, with no asset name, and package is
			// dereferenced, so it must not be null.
			return resource;
		}
		
		/// <summary>
		/// パッケージとかモロモロを無視して所定のパスからロード
		/// </summary>
		public static NObject.Resource.TextAsset LoadText(string name, NObject.Package package)
		{
			// Synchronous: asks the package state for the named object right away; a null result
			// returns null and creates no resource.
			UnityEngine.Object value = package.State.Load(package, name);
			if(null == value)
			{
				return null;
			}
			
			// The wrapper has no pair or callbacks, is never queued, and only gets its UnityObject
			// filled in.
			NObject.Resource.TextAsset resource = new NObject.Resource.TextAsset(name, package, null, null, null, null, 1000);
			resource.UnityObject = value;
			return resource;
		}

		/// <summary>
		/// リソース開放
		/// </summary>
		public static void Unload(NObject.Package.IResource resource)
		{
			// アタッチされているオブジェクト破棄
			if(resource == null)
			{
				// A null resource is ignored.
				return;
			}
			
			// リソース終了へ
			if(resource.DestroyWait == true)
			{
				return;
			}
			// Setting DestroyWait makes repeat calls return at the check above, so a group count
			// is decremented at most once per resource.
			resource.DestroyWait = true;
			

			// グループに紐づいていたら
			if(resource.Group != null)
			{
				// This undoes the increment made when the group load was started.
				resource.Group.Count --;
				
				// グループ制限の停止ステータスなら処理しない。
				if(resource.GroupSkip)
				{
					// A resource that hit its group limit was never given to AsyncLoad, so the
					// package state has nothing to release.
					return;
				}
			}
			
			if(resource.Package == null)
			{
				// A resource with no package, such as one built by a package-taking overload
				// called with null, stops here after being marked.
				return;
			}
			
			// プール有りはプールに戻す
			NObject.Resource.GameObject gameObject = resource as NObject.Resource.GameObject;
			if(gameObject != null && gameObject.PoolingAsset != null)
			{
				bool c = gameObject.Completed;
				// A pooled GameObject that is still loading is neither pooled nor unloaded; it is
				// left marked DestroyWait.
				if(c == false)
				{
					return;
				}

				// A loaded instance is deactivated with the current TickCount and queued for reuse
				// by the pooling overloads; if loading produced no Value, it falls through to a
				// normal unload.
				if(gameObject.Value != null)
				{
					int now = System.Environment.TickCount;
					gameObject.InActive(now);
					NBase.NObject.Static.Instance.ResourcePool.GameObject.Enqueue(gameObject);
					return;
				}
			}
			
			// Everything else is passed to the package's current state to release.
			resource.Package.State.Unload(resource);
		}
		
		/// <summary>
		/// ダウンロードコールバック
		/// </summary>
		private static void OnDownloadText(NObject.Downloader.IDownload download, NObject.Downloader.IWWW www, bool cancel)
		{
			// A cancelled download returns without setting Completed or calling either event.
			if(cancel)
			{
				return;
			}
			
			// Only AsyncLoadText registers this callback, so the download is expected to be a Text
			// resource.
			NObject.Resource.Text text = download as NObject.Resource.Text;
			text.Completed = true;

			// On error, Value is left unset and the failure event gets the transfer's error.
			// Completed is set in both cases, so code polling it sees the request finished.
			if(www.Error != null)
			{
				if(text.LoadFailureEvent != null)
				{
					text.LoadFailureEvent(text, www.Error);
				}
			}
			else
			{
				text.Value = www.Text;
			
				if(text.LoadSuccessEvent != null)
				{
					text.LoadSuccessEvent(text);
				}
			}
		}
		
		/// <summary>
		/// アセットバンドルからリソース取得のコールバック
		/// </summary>
		private static void OnPackageResourceLoadTextAsset(NObject.Package.IResource resource, bool success, string error)
		{
			NObject.Resource.TextAsset textAsset = resource as NObject.Resource.TextAsset;
			// Completed is set before the events run, so handlers already see the resource as
			// finished; the error string is passed only on failure.
			textAsset.Completed = true;

			if(success)
			{
				if(textAsset.LoadSuccessEvent != null)
				{
					textAsset.LoadSuccessEvent(textAsset);
				}
			}
			else
			{
				if(textAsset.LoadFailureEvent != null)
				{
					textAsset.LoadFailureEvent(textAsset, error);
				}
			}
		}
		
		/// <summary>
		/// アセットバンドルからリソース取得のコールバック
		/// </summary>
		private static void OnPackageResourceLoadAudioAsset(NObject.Package.IResource resource, bool success, string error)
		{
			NObject.Resource.AudioAsset audioAsset = resource as NObject.Resource.AudioAsset;
			// Same pattern as the text asset callback: mark Completed, then call whichever event
			// matches success.
			audioAsset.Completed = true;

			if(success)
			{
				if(audioAsset.LoadSuccessEvent != null)
				{
					audioAsset.LoadSuccessEvent(audioAsset);
				}
			}
			else
			{
				if(audioAsset.LoadFailureEvent != null)
				{
					audioAsset.LoadFailureEvent(audioAsset, error);
				}
			}
		}
		
		/// <summary>
		/// アセットバンドルからリソース取得のコールバック
		/// </summary>
		private static void OnPackageResourceLoadFont(NObject.Package.IResource resource, bool success, string error)
		{
			NObject.Resource.Font font = resource as NObject.Resource.Font;
			// Fonts follow the same order: Completed first, then the success or failure event if
			// one was given.
			font.Completed = true;

			if(success)
			{
				if(font.LoadSuccessEvent != null)
				{
					font.LoadSuccessEvent(font);
				}
			}
			else
			{
				if(font.LoadFailureEvent != null)
				{
					font.LoadFailureEvent(font, error);
				}
			}
		}
		
		/// <summary>
		/// アセットバンドルからリソース取得のコールバック
		/// </summary>
		private static void OnPackageResourceLoadGameObject(NObject.Package.IResource resource, bool success, string error)
		{
			NObject.Resource.GameObject gameObject = resource as NObject.Resource.GameObject;
			// For GameObjects this Completed flag is also what Unload checks before it returns a
			// pooled object to the pool.
			gameObject.Completed = true;

			if(success)
			{
				if(gameObject.LoadSuccessEvent != null)
				{
					gameObject.LoadSuccessEvent(gameObject);
				}
			}
			else
			{
				if(gameObject.LoadFailureEvent != null)
				{
					gameObject.LoadFailureEvent(gameObject, error);
				}
			}
		}
		
		/// <summary>
		/// アセットバンドルからリソース取得のコールバック
		/// </summary>
		private static void OnPackageResourceLoadTexture(NObject.Package.IResource resource, bool success, string error)
		{
			NObject.Resource.Texture texture = resource as NObject.Resource.Texture;
			// Textures use the same order; a missing event is skipped without error.
			texture.Completed = true;

			if(success)
			{
				if(texture.LoadSuccessEvent != null)
				{
					texture.LoadSuccessEvent(texture);
				}
			}
			else
			{
				if(texture.LoadFailureEvent != null)
				{
					texture.LoadFailureEvent(texture, error);
				}
			}
		}
		
		/// <summary>
		/// アセットバンドルからリソース取得のコールバック
		/// </summary>
		private static void OnPackageResourceLoadObjectSet(NObject.Package.IResource resource, bool success, string error)
		{
			NObject.Resource.ObjectSet objectSet = resource as NObject.Resource.ObjectSet;
			// The object set is marked Completed before either event, like the other package
			// callbacks.
			objectSet.Completed = true;

			if(success)
			{
				if(objectSet.LoadSuccessEvent != null)
				{
					objectSet.LoadSuccessEvent(objectSet);
				}
			}
			else
			{
				if(objectSet.LoadFailureEvent != null)
				{
					objectSet.LoadFailureEvent(objectSet, error);
				}
			}
		}
	}
}
