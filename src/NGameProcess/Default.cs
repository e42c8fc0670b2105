/*
 * Checks and downloads the game's remote resources for the title screen. Construction either
 * finishes at once, when a resource patch has already completed, or clears the package container
 * and download records and attaches a Component. The Component's coroutine fetches AssetBundle.xml
 * and reads pack archives, asset bundles and plain "Info" files from it. It compares these with
 * the recorded download info, asks the user through a Wi-Fi warning popup with the total size,
 * queues the missing items and waits for the downloader to drain. The coroutine and the download
 * callbacks share the pending dictionaries: callbacks remove entries as items finish, so any entry
 * left at the end means the run failed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using ClientLogic.NXml;
using Swift.Infra;
using ClientLogic.Table.NFlyweight.NLanguage;
using NBase;
using NBase.NObject;
using static NBase.NObject.Downloader;
using NBase.NProcess.NPerform;
using Version = ClientLogic.NXml.Version;

namespace NGameProcess
{
	namespace NTitle
	{
namespace NState
{
namespace NDownloader
{
	
using Resource = NGameObject.NResource.NMonoBehaviour.NDownload.Resource;

internal class Default : ALogicObject, LoadResourceReady.IDownloader
{
	/// <summary>
	/// Complete and Error are reset first. When the global patch flag is already set, the
	/// constructor returns before any state is cleared, and no Component is attached.
	/// </summary>
	public Default()	{
		Complete = false;
		Error = null;

		if( NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch ) {
			Complete = true;
			return;
		}

		// Both stores are emptied before the Component is attached, so its coroutine starts from
		// an empty package container and download record.
		NBase.NObject.Static.Instance.PackageContainer.Clear();
		Static.Instance.DownloadInfo.Clear();

		Component.Combine<Component>( global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.gameObject, this, null );
	}

	/// <summary>
	/// Every exit path of the coroutine sets this to true, whether it succeeded or failed; callers
	/// tell the two apart through Error.
	/// </summary>
	public bool Complete { get; private set; }

	public string Error { get; private set; }

	/// <summary>
	/// Set only on failure: the bytes still pending, plus a margin or the failed item's size.
	/// </summary>
	public long bytesToDownload { get; set; }

	UnityEngine.GameObject LoadResourceReady.IDownloader.GameObject
	{
		get { return GameObject; }
	}

	/// <summary>
	/// One pack_NNN.bin archive. Bytes is filled in from packSizeList just before the popup, and
	/// EventGetAssetBundleInfo is always null.
	/// </summary>
	private class Pack : IDownload
	{
		public Pack() { }

		public string Name { get; set; }

		public Sort Sort { get; set; }

		public string URL { get; set; }

		public long Bytes { get; set; }

		public GetAssetBundleInfo EventGetAssetBundleInfo
		{
			get { return null; }
		}

		public OnDownload EventOnDownload { get; set; }
	}

	/// <summary>
	/// A single non-bundle "Info" file. CRC and Version are written to the download info once the
	/// file has been saved or unpacked.
	/// </summary>
	private class TableInfo : IDownload
	{
		public TableInfo() { }

		public string Name { get; set; }

		public uint CRC { get; set; }

		public int Version { get; set; }

		public Sort Sort { get; set; }

		public string URL { get; set; }

		public long Bytes { get; set; }

		public GetAssetBundleInfo EventGetAssetBundleInfo
		{
			get { return null; }
		}

		public OnDownload EventOnDownload { get; set; }
	}

	/// <summary>
	/// Runs the whole check-and-download sequence as a coroutine and receives the download
	/// callbacks.
	/// </summary>
	public class Component : ALogicObjectComponent<Default>
	{
		/// <summary>
		/// Packages to fetch one by one, keyed by themselves and used as a set. OnCompleteResource
		/// removes each one when it is done.
		/// </summary>
		private System.Collections.Generic.Dictionary<NBase.NObject.Package, NBase.NObject.Package>					downloadTree;
		/// <summary>
		/// Packs still to fetch. OnDownload removes a pack as soon as its bytes arrive without
		/// error, before it is unpacked.
		/// </summary>
		private System.Collections.Generic.Dictionary<Default.Pack, Default.Pack>			downloadPackTree;
		/// <summary>
		/// Info files to fetch one by one, keyed by their full XML path. An entry is removed only
		/// after the file has been written and recorded.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Default.TableInfo>						downloadTableTree;
		/// <summary>
		/// Maps a bundle path, with its hd./sd. or seven-character prefix removed, to its version
		/// and CRC. Unpacked pack files are matched back to bundles through this map.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, PackageInfo>						packageInfoTree;
		/// <summary>
		/// Every Info node, keyed by its full XML path. OnDownload uses it to recognise Info files
		/// found inside packs.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Default.TableInfo>						tableInfoTree;
		/// <summary>
		/// Filled only while packs are pending and keyed by the XML path. OnDownload removes the
		/// entries it matches, and the rest are registered on success.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, NBase.NObject.Package>					packageTree = new System.Collections.Generic.Dictionary<string,NBase.NObject.Package>();

		/// <summary>
		/// Stays null until the version data has been read, so that data is looked up at most once
		/// per component.
		/// </summary>
		private bool? antiCache = null;

		/// <summary>
		/// The dictionaries are recreated here rather than at declaration, so each run starts
		/// empty. Only after that is the coroutine started.
		/// </summary>
		private void Start() {
			// 初期化
			NBase.NObject.Static.Instance.PackageContainer.Clear();

			downloadPackTree		= new System.Collections.Generic.Dictionary<Default.Pack,Default.Pack>();
			downloadTree			= new System.Collections.Generic.Dictionary<NBase.NObject.Package,NBase.NObject.Package>();
			packageInfoTree			= new System.Collections.Generic.Dictionary<string,PackageInfo>();
			downloadTableTree		= new System.Collections.Generic.Dictionary<string,TableInfo>();
			tableInfoTree			= new System.Collections.Generic.Dictionary<string,TableInfo>();

			StartCoroutine( AsyncRun() );
		}

		/// <summary>
		/// Steps in order: sync texture quality, prepare the write path, fetch and parse the XML,
		/// plan packs, plan bundles and Info files, ask the user, queue and wait, then judge the
		/// result.
		/// </summary>
		private IEnumerator AsyncRun() {
			//------------------------------------------------------------------------------
			//	もしユーザの指定テクスチャ画質とABのテクスチャ画質が一致していなかったら、
			//	指定テクスチャ画質に合わせてダウンロード
			{
				
				// When the user's texture quality differs from the one the bundles were fetched
				// for, every recorded download is deleted so all items count as missing. The new
				// quality is then stored and saved.
				var optionTable = NBase.NFileCache.NFunction.Config.SearchAndCreateTable( "Option", "Root" );
				var textureQualityUser = NBase.NFileCache.NFunction.Config.GetCell( optionTable, "TextureQualityUser" );
				var textureQualityAB = NBase.NFileCache.NFunction.Config.GetCell( optionTable, "TextureQualityAB" );
				if( textureQualityUser != textureQualityAB ) {
					Static.Instance.DownloadInfo.DeleteDownloads();
					NBase.NFileCache.NFunction.Config.SetCell( optionTable, "TextureQualityAB", new NBase.NFileCache.NFeature.Cell( "Value", textureQualityUser.ToString() ) );
					NBase.NFileCache.NFunction.Saver.Save( true );
				}
			}
			//------------------------------------------------------------------------------

			NBase.NObject.Static.Instance.RemoteResource = Config.ResourcePatchUse;

			// 書き込みパスを作成
			string writePath = NBase.NObject.Package.rootPath;
			// Creating the directory needs at least 1 MiB (1,048,576 bytes) free. Below that a
			// DiskFullException is thrown and caught here, like any creation error, and ends the
			// run with the write-failure key.
			if( System.IO.Directory.Exists( writePath ) == false ) {
				try {
					if (LoadResourceReady.GetFreeBytes () < 1024 * 1024)
					{
						throw new LoadResourceReady.DiskFullException ();
					}
					System.IO.Directory.CreateDirectory( writePath );
				} catch(Exception e) {
					Debug.LogError (e.ToString ());
					Crittercism.LogHandledException (e);
					LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
					LogicObject.Complete = true;
					yield break;
				}
			}
			// When remote resources are off, the run completes with no error and downloads
			// nothing.
			if (false == NBase.NObject.Static.Instance.RemoteResource) {
				LogicObject.Complete = true;
				yield break;
			}

			if ( antiCache == null ) {
				Version.Data versionData = Version.GetData( new System.Version( Config.Version ) );
				antiCache = versionData.antiCache;
			}
			Sort sort = new Sort("MainDownload");
			string assetBundleURL = Version.GetResourceURL() + "AssetBundle.xml";
			// DateTime.Ticks divided by 10000 gives milliseconds. The changing query string makes
			// every request a new URL, so a cache cannot serve an old AssetBundle.xml.
			if ( true == antiCache ) {
				assetBundleURL += "?anticache=" + DateTime.Now.Ticks / 10000;
			}
			// The download UI is optional. Each later UI update is skipped when no "Download"
			// object exists.
			var downloadUI = UnityEngine.GameObject.Find("Download");
			if ( null != downloadUI ) {
				var dd = downloadUI.GetComponent<Client.DownloadDisplay>();
				dd.Download.Container.SetActive(true);
				dd.Loading.Container.SetActive(false);

				var dc = dd.Download;
				dc.Initialize();
				dc.Description.SetText( "CheckVersion" );
				// Yields one frame so the "CheckVersion" text is drawn before the request starts.
				yield return null;
			}

			string resourceText = string.Empty;
			// AssetBundle.xml を読み込む
			using ( WWW www = new WWW( assetBundleURL ) ) {
				// Polls the request once per frame until it is done.
				while( www.isDone == false ) {
					yield return null;
				}
				if ( www.error != null ) {
					Debug.LogError("AssetBundle.xml failed. url: " + assetBundleURL );
					LogicObject.Error = www.error;
					LogicObject.Complete = true;
					yield break;
				}
				// BeginCheck is paired with the EndCheck call made after the downloads are queued.
				// A false result ends the run with the write-failure key.
				if (!Static.Instance.DownloadInfo.BeginCheck()) {
					Debug.LogError("BeginCheck failed. " );
					LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
					LogicObject.Complete = true;
					yield break;
				}

				resourceText = www.text.Trim();
			}

			XmlDocument xmlDoc = new XmlDocument();
			// With the resolver set to null, no external DTDs or entities are fetched while the
			// downloaded text is parsed.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( resourceText );

			XmlElement root = xmlDoc[ "Root" ];

			// 設定読み込み
			var OptionTable = NBase.NFileCache.NFunction.Config.SearchAndCreateTable( "Option", "Root" );
			// Parsed again from the config. A value of 0 selects SD content, and any other number
			// selects HD.
			int newQuality = int.Parse( NBase.NFileCache.NFunction.Config.GetCell( OptionTable, "TextureQualityUser" ));
			
			bool hd = true;
			if( newQuality == 0 ) {
				hd = false;
			}

			// Packのバージョンをチェック
			var packVersion		= string.Empty;
			var packTotal		= 0;

			// パックのデータを読み込む
			Dictionary<string, long>	packSizeList		= new System.Collections.Generic.Dictionary<string, long>(32);
			XmlElement					packRootElement		= root[ "Pack" ];
			// This pack set version is compared with the stored one to decide whether the recorded
			// pack progress still applies.
			packVersion		= packRootElement.Attributes[ "CRC" ].Value;
			// ここで順番に解凍しているので、共通 → HD/SD の順に処理をしなければいけない
			XmlElement packElement = root[ "Common" ];
			// commonPackCount is kept because the pack-name loop below switches from common/ names
			// to hd/ or sd/ names after this many packs. Dictionary.Add throws if a pack name
			// appears twice.
			int commonPackCount = System.Convert.ToInt32( packElement.Attributes["Count"].Value );
			packTotal += commonPackCount;
			if (packElement.HasChildNodes) {
				foreach ( XmlNode node in packElement.ChildNodes ) {
					string		packName		= node.Attributes[ "Name" ].Value;
					string		sizeString		= node.Attributes["Size"].Value;
					long		size			= System.Convert.ToInt64(sizeString);
					packSizeList.Add(packName, size);
				}
			}

			var element = hd ? "Hd" : "Sd";
			packElement		= root[ element ];
			packTotal += System.Convert.ToInt32( packElement.Attributes["Count"].Value );
			if (packElement.HasChildNodes) {
				foreach ( XmlNode node in packElement.ChildNodes ) {
					string		packName		= node.Attributes[ "Name" ].Value;
					string		sizeString		= node.Attributes["Size"].Value;
					long		size			= System.Convert.ToInt64(sizeString);
					packSizeList.Add(packName, size);
				}
			}
			// Packs are planned only when the recorded pack count differs from the stored total or
			// the total is zero. Otherwise the pack stage is skipped and downloadPackTree stays
			// empty. packageInfoTree and tableInfoTree are also filled only inside this block.
			if(
				Static.Instance.DownloadInfo.Pack.Total != Static.Instance.DownloadInfo.Pack.Tree.Count || Static.Instance.DownloadInfo.Pack.Total == 0 
			) {
				// 有効なAssetBundleを順に確認
				foreach ( XmlNode node in root.ChildNodes ) {
					if ( "AssetBundle" == node.Name ) {
						//--------------------------------------------------------------------------------------------
						//	パス文字列を取得
						string		path			= node.Attributes[ "Path" ].Value;
						// ベースパスから指定されたピクセル密度分のパスを置き換え
						var		sortPath        = path.ToLower().Substring(0, 3);
						if(sortPath == "hd.")
						{
							if(!hd)
							{
								continue;
							} else
							{
								path = path.Substring(3);
							}
						}else if(sortPath == "sd.")
						{
							if(hd)
							{
								continue;
							} else
							{
								path = path.Substring(3);
							}
						} else
						{
							path = path.Substring(7);
						}
						
						string		crcString		= node.Attributes[ "CRC" ].Value;
						string		versionString	= node.Attributes[ "Version" ].Value;
						// The CRC goes through Int64 before the cast to uint, so values above
						// int.MaxValue, up to uint.MaxValue, still parse.
						uint crc = (uint)Convert.ToInt64(crcString);
						int version = Convert.ToInt32(versionString);
						packageInfoTree.Add( path, new PackageInfo() { version = version, crc = crc } );
					} else if ( "Info" == node.Name ) {
						//-------------------------------------------------------------------
						//	ファイルパスを取る
						string		path = node.Attributes[ "Path" ].Value;
						//--------------------------------------------------------------------------------------------
						//	破損チェックに使うCRCを取得
						string		crcString		= node.Attributes[ "CRC" ].Value;
						string		versionString	= node.Attributes[ "Version" ].Value;
						uint		crc		        = (uint)System.Convert.ToInt64(crcString);
						var download        = new TableInfo();
						download.Sort       = sort;
						download.Name       = path;
						download.CRC        = crc;
						download.Version    = Convert.ToInt32(versionString);
						download.URL        = Version.GetResourceURL() + path;
						download.EventOnDownload = OnDownload;
						tableInfoTree.Add( path, download );
					}
				}

				var packTotalOld = Static.Instance.DownloadInfo.Pack.Total;
				// A different pack version makes all recorded packs stale, so the tree is cleared
				// and every pack is planned again.
				if( packVersion.CompareTo( Static.Instance.DownloadInfo.Pack.Version ) != 0 ) {
					Static.Instance.DownloadInfo.Pack.Tree.Clear();
				}
				// Records the new version and total. Failing to record them ends the run before
				// anything is queued.
				if( Static.Instance.DownloadInfo.WritePack( packVersion, packTotal ) == false ) {
					LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
					LogicObject.Complete = true;
					yield break;
				}

				// Pack names are generated, not read from the XML. For example, with
				// commonPackCount 2, packTotal 5 and hd set, i=0 and i=1 give common/pack_001.bin
				// and common/pack_002.bin, and i=2 gives order 3-2=1, so hd/pack_001.bin. These
				// names must match the XML pack names, or their sizes stay 0.
				for (var i = 0; i < packTotal; ++i)
				{
					var order = i + 1;
					var packFile = string.Format( "common/pack_{0}.bin", order.ToString("000") );
					if( i >= commonPackCount ) {
						order = order - commonPackCount;
						var subDir = ( hd ? "hd/" : "sd/" );
						packFile = string.Format( "{0}pack_{1}.bin", subDir, order.ToString("000") );
					}

					// A pack already in the recorded tree is written again instead of being
					// downloaded.
					if( Static.Instance.DownloadInfo.Pack.Tree.ContainsKey( packFile ) ) {
						Static.Instance.DownloadInfo.WritePack( packFile );
					}
					else
					{
						var pack = new Pack();
						pack.Sort		= sort;
						pack.Name		= packFile;
						pack.URL		= Version.GetResourceURL() + "Pack/" + packFile;
						pack.EventOnDownload = OnDownload;
						downloadPackTree.Add( pack, pack);
					}
				}
			}

			//バンドル毎のサイズを取る
			Dictionary<string, long>    bundleSizeList = new System.Collections.Generic.Dictionary<string, long>(64);
			// This second pass runs whether or not the pack stage ran. It collects sizes and
			// decides, node by node, what to fetch on its own.
			foreach ( XmlNode node in root.ChildNodes ) {
				if ( "AssetBundle" == node.Name ) {	// AssetBundle
					//-------------------------------------------------------------------
					//	ファイルパスを取得
					string path = node.Attributes["Path"].Value;
					//--------------------------------------------------------------------------------------------
					//	破損チェックに使うCRCを取得
					string crcString = node.Attributes["CRC"].Value;
					string versionString = node.Attributes["Version"].Value;
					string sizeString = node.Attributes["Size"].Value; // バンドルのサイズが取れる
					uint crc = (uint)Convert.ToInt64(crcString);
					int version = Convert.ToInt32(versionString);
					long size = Convert.ToInt64(sizeString);

					//--------------------------------------------------------------------------------------------
					//	互換性維持のため旧CRCを取得
					string legacyCrcString = "0";
					XmlAttribute legacyCrcNode = node.Attributes["legacyCRC"];
					if (legacyCrcNode != null) {
						legacyCrcString = legacyCrcNode.Value;
					}
					uint legacyCrc = (uint)Convert.ToInt64(legacyCrcString);

					var resourceData = new Resource.ResourceData( path, crc, legacyCrc, version );

					var url = Version.GetResourceURL() + path;

					string realPath = null;

					// The prefix is compared here without lower-casing, unlike the pack pass
					// above. The stripping rule is the same: three characters for hd./sd., seven
					// otherwise.
					if( path.Substring(0,3) == "hd." )
					{
						if(!hd)
						{
							continue;
						} else
						{
							realPath = path.Substring(3);
						}
					}else if(path.Substring(0,3) == "sd.")
					{
						if(hd)
						{
							continue;
						} else
						{
							realPath = path.Substring(3);
						}
					} else
					{
						realPath = path.Substring(7);
					}

					// Bundle sizes are keyed by the stripped path, and Info sizes by the full
					// path. The size lookups before the popup rely on this difference.
					bundleSizeList.Add(realPath, size);

					bool exist = Static.Instance.DownloadInfo.CheckDownload( realPath, crc, legacyCrc, version, false );

					// With no packs pending, a bundle that is not recorded is queued with its
					// callbacks, and a recorded one is registered as already available. With packs
					// pending, no bundle is queued on its own. The package waits in packageTree
					// until a pack delivers it or the run succeeds.
					if (downloadPackTree.Count == 0)
					{
						if ( exist == false ) {
							var package = NBase.NProcess.NPerform.Package.Create( realPath , url, version, crc, sort, sort, OnCompleteResource, OnFailureResource );
							downloadTree.Add( package, package );
						}
						else {
							var package = NBase.NProcess.NPerform.Package.Create( realPath , url, version, crc, sort, sort, null, null );
							NBase.NProcess.NPerform.Package.SetDownload( package );
						}
					}
					else {
						var package = NBase.NProcess.NPerform.Package.Create( realPath , url, version, crc, sort, sort, null, null );
						packageTree.Add(path, package);
					}

				}
				else if ( "Info" == node.Name )		// その他ファイル
				{
					//-------------------------------------------------------------------
					//	ファイルパスを取る
					string path = node.Attributes[ "Path" ].Value;
					//--------------------------------------------------------------------------------------------
					//	破損チェックに使うCRCを取得
					string crcString = node.Attributes[ "CRC" ].Value;
					string versionString = node.Attributes[ "Version" ].Value;
					string sizeString = node.Attributes[ "Size" ].Value;
					uint crc = (uint)Convert.ToInt64(crcString);
					int version = Convert.ToInt32(versionString);
					long size = Convert.ToInt64(sizeString);
					bundleSizeList.Add(path, size);

					//--------------------------------------------------------------------------------------------
					//	互換性維持のため旧CRCを取得
					string legacyCrcString = "0";
					XmlAttribute legacyCrcNode = node.Attributes[ "legacyCRC" ];
					if ( legacyCrcNode != null && !string.IsNullOrEmpty(legacyCrcNode.Value) ) {
						legacyCrcString = legacyCrcNode.Value;
					}
					uint legacyCrc = (uint)Convert.ToInt64(legacyCrcString);

					var resourceData = new Resource.ResourceData( path, crc, legacyCrc, version );

					// The first seven characters are removed, as in OnDownload, so the record
					// check and the file write use the same relative path.
					string realPath = path.Substring(7);
					bool exist = Static.Instance.DownloadInfo.CheckDownload( realPath, crc, legacyCrc, version, false );
					// While packs are pending, Info files are not queued individually, because
					// they are expected to arrive inside the packs.
					if( downloadPackTree.Count == 0 ) {
						if ( exist == true ) {
							// Remove on a missing key does nothing, so a recorded file simply
							// stays unqueued.
							downloadTableTree.Remove( path );
						}
						else
						{
							// DL対象としてキープしておく
							var download = new TableInfo();
							download.Sort	= sort;
							download.Name	= path;
							download.CRC	= crc;
							download.Version = version;
							download.URL	= Version.GetResourceURL() + path;
							download.EventOnDownload = OnDownload;
							downloadTableTree.Add( path, download );
						}
					}
				}
			}

			// 更新したいファイルが指定されていたらアラート表示
			if (downloadTree.Count > 0 || downloadPackTree.Count > 0 || downloadTableTree.Count > 0) {
				// 必要にある可能性のあるAssetBundleのサイズを計算
				long downloadBytes = 0;
				foreach( var pair in downloadTree ) {
					long size = 0;
					string path = pair.Key.Path;
					// TryGetValue leaves size at 0 when the path has no entry, so that item adds
					// nothing to the total.
					bundleSizeList.TryGetValue(path, out size);
					pair.Value.Bytes = size;
					downloadBytes += size;
				}

				foreach( var pair in downloadPackTree ) {
					long size = 0;
					string name = pair.Key.Name;
					packSizeList.TryGetValue(name, out size);
					pair.Value.Bytes = size;
					downloadBytes += size;
				}

				// 必要にある可能性のあるAssetBundleのサイズを計算
				foreach( var pair in downloadTableTree ) {
					long size = 0;
					string path = pair.Value.Name;
					bundleSizeList.TryGetValue(path, out size);
					pair.Value.Bytes = size;
					downloadBytes += size;
				}

				var scene = NGameObject.NObject.Static.Instance.Title;
				scene.WifiWarningPopup.Result = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.Enabled;

				// The division is done in integers before the cast, so 5,500,000 bytes becomes 5
				// MB. Anything under 1 MiB gives 0, which the Max raises to 1.
				float downloadMB = Mathf.Max ( 1, (float)(downloadBytes / 1024 / 1024) );
				var format = Language.Static.Instance.GetMessage( "UIWifiWarningPopup_Description" );
				var message = string.Format( format, downloadMB.ToString("#,###") );
				scene.WifiWarningPopup.Control.Title.Enable();
				scene.WifiWarningPopup.Control.MaintenanceTitle.Disable();
				scene.WifiWarningPopup.Control.TextDisc.SetText( message );
				scene.WifiWarningPopup.Control.Enable( true );

				// ユーザーが選択するまで待機
				while( scene.WifiWarningPopup.Result == NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.Enabled ) {
					yield return null;
				}
				
				scene.WifiWarningPopup.Control.Disable();
				yield return null;

				// Bundles go to the package system, while packs and Info files go straight to the
				// shared downloader.
				foreach( var pair in downloadTree ) {
					NBase.NProcess.NPerform.Package.PostDownload( pair.Value );
				}
				foreach( var pair in downloadPackTree ) {
					NBase.NObject.Static.Instance.Downloader.AddDownload( pair.Value );
				}

				foreach( var pair in downloadTableTree ) {
					NBase.NObject.Static.Instance.Downloader.AddDownload( pair.Value );
				}
			}

			// The total is captured before any download finishes. Callbacks then shrink the
			// dictionaries, so completed equals the total minus what remains.
			var totalDownloadCount = downloadTree.Count + downloadPackTree.Count + downloadTableTree.Count;
			
			// Closes the check opened by BeginCheck. A false result ends the run with the
			// write-failure key while downloads may still be queued.
			if (!Static.Instance.DownloadInfo.EndCheck()) {
				LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
				LogicObject.Complete = true;
				yield break;
			}
			
			// ダウンロード終了まで待機
			while( NBase.NObject.Static.Instance.Downloader.Exist( sort ) ) {
				IWWW www = NBase.NObject.Static.Instance.Downloader.CurrentWWW;
				if ( www != null && null != downloadUI ) {
					// For example, a total of 10 with 3 entries left gives a count of 7, a ratio
					// of 0.7 and a status of "70%".
					int completeCount = (totalDownloadCount - downloadTree.Count - downloadPackTree.Count - downloadTableTree.Count);
					var msg = Language.Static.Instance.GetMessage( "UITitle_DownloadDesc" );
					var formatMsg = string.Format( msg, completeCount, totalDownloadCount );
					float ratio = (float)completeCount / (float)totalDownloadCount;
					if (ratio < 0)
					{
					    ratio = 0;
					}

					var dd = downloadUI.GetComponent<Client.DownloadDisplay>();
					if ( !dd.Loading.Container.activeSelf ) {
						dd.Loading.Container.SetActive(false);
						dd.Download.Container.SetActive(true);
					}
					var dc = dd.Download;
					dc.Description.SetText( formatMsg );
					dc.Slider.SetValue( ratio );
					// The main slider shows items completed, and the detail slider shows the
					// current request's own progress.
					dc.DetailSlider.SetValue( www.Progress );
					dc.Status.SetText( (int)(ratio * 100) + "%" ); 
				}
				yield return null;
			}

			// Any entry still pending means the run failed. A generic failure key is used only
			// when no callback has set a more specific error.
			if( downloadTree.Count > 0 || downloadPackTree.Count > 0 || downloadTableTree.Count > 0 )
			{
				if( string.IsNullOrEmpty( LogicObject.Error ) ) {
					LogicObject.Error = "UIWifiWarningPopup_Description_Failure";
				}
				// 31457280 = 30MB
				LogicObject.bytesToDownload = GetBytesToDownload() + 31457280;
				LogicObject.Complete = true;
				yield break;
			}

			// 完了
			LogicObject.Complete = true;

			// Registers the bundles that the packs did not deliver, then empties the tree.
			foreach( var pair in packageTree ) {
				NBase.NProcess.NPerform.Package.SetDownload(pair.Value);
			}

			packageTree.Clear();
		}

		/// <summary>
		/// The package stays in downloadTree, so the end-of-run check reports the failure.
		/// Cancelling the sort stops the rest of this run's downloads.
		/// </summary>
		private void OnFailureResource( NBase.NObject.Package package ,string error) {
			LogicObject.Error = error;
			NBase.NObject.Static.Instance.Downloader.CancelDownload( package.Sort );
			NBase.NProcess.NPerform.Package.Destroy( package );
		}

		/// <summary>
		/// The entry is removed first. When the record cannot be written, the package goes through
		/// the failure path with the write-failure key.
		/// </summary>
		private void OnCompleteResource( NBase.NObject.Package package ) {
			downloadTree.Remove( package );

			bool completed = Static.Instance.DownloadInfo.WriteDownload ( package.Path, package.CRC, package.Version, false );
			if (!completed)
			{
				OnFailureResource (package, "UIWifiWarningPopup_Description_WriteFailure");
			}
		}

		/// <summary>
		/// Marks the run complete at once and cancels the sort. bytesToDownload adds this item's
		/// Bytes to the remaining total, because a pack has already left downloadPackTree at this
		/// point.
		/// </summary>
		private void onWriteFail(IDownload download, Sort sort) {
			LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
			LogicObject.Complete = true;
			LogicObject.bytesToDownload = GetBytesToDownload () + download.Bytes;
			NBase.NObject.Static.Instance.Downloader.CancelDownload( sort );
			Debug.Log("DownloadFail: " + download.URL + " / " + LogicObject.Error);
		}

		/// <summary>
		/// Serves both Packs and Info files and tells them apart with an as-cast. A Pack is
		/// unpacked into many files, while an Info file is written as a single file.
		/// </summary>
		private void OnDownload( IDownload download, IWWW www, bool cancel) {
			bool writeResult = false;
			Pack packDownload = download as Pack;

			if(null != packDownload)
			{
				Swift.Infra.Static.Trace.OnDownload( www.BytesDownloaded, string.Empty, www.Error, packDownload.Bytes, (int)Application.internetReachability );
				// On a network error the pack stays in downloadPackTree and the whole sort is
				// cancelled, so the run ends as a failure.
				if ( www.Error != null ) {

					Debug.Log("DownloadFail : " + download.URL + " / " + www.Error);
					NBase.NObject.Static.Instance.Downloader.CancelDownload( packDownload.Sort );
					return;

				}
				downloadPackTree.Remove(packDownload);

				// Compares the downloaded size with the free space before unpacking. A shortage is
				// handled like a write failure.
				if ( www.BytesDownloaded > LoadResourceReady.GetFreeBytes() ) {
					onWriteFail( download, packDownload.Sort );
					return;
				}
				var aryFilesUnpacked = new List<string>();
				// Unpack writes under rootPath and fills aryFilesUnpacked with the relative paths
				// it produced.
				writeResult = NBase.NObject.Pack.Unpack( www.Bytes, NBase.NObject.Package.rootPath, aryFilesUnpacked );
				if ( false == writeResult ) {
					onWriteFail( download, packDownload.Sort );
					return;
				}

				// Recording the pack name lets a later run skip this pack in the planning loop.
				if( false == Static.Instance.DownloadInfo.WritePack( packDownload.Name ) ) {
					onWriteFail( download, packDownload.Sort );
					return;
				}

				foreach (var filePath in aryFilesUnpacked)
				{
					string ab = null;
					// A path starting with "com" loses seven characters, and any other path loses
					// three. For example, "hd.ui/x" becomes "ui/x", which matches the keys of
					// packageInfoTree.
					if( filePath.Substring(0,3).ToLower() == "com") {
						ab = filePath.Substring(7);
					} else {
						ab = filePath.Substring(3);
					}
					PackageInfo packageInfo;
					bool ret0 = packageInfoTree.TryGetValue(ab, out packageInfo);
					// A file that is not a bundle is looked up as an Info file by its full path. A
					// file that matches neither is logged and skipped.
					if ( false == ret0 ) {

						TableInfo tableInfo;
						var ret1 = tableInfoTree.TryGetValue( filePath, out tableInfo );
						if ( false == ret1 ) {
							Debug.LogError( "Wrong Download Info : " + filePath );
							continue;
						}

						// The first seven characters are removed, the same rule the Info pass
						// uses, so the record key matches the one CheckDownload reads.
						var path = tableInfo.Name.Substring(7);
						if( false == Static.Instance.DownloadInfo.WriteDownload( path, tableInfo.CRC, tableInfo.Version, false ) ) {
							onWriteFail( download, packDownload.Sort );
							return;
						}
						continue;
					}

					NBase.NObject.Package package;
					// Reuses the package prepared in the second pass when one exists. Otherwise a
					// package is built from packageInfoTree with an empty URL, since its data is
					// already on disk.
					var ret = packageTree.TryGetValue( filePath, out package );
					if ( false == ret ) {
						package = NBase.NProcess.NPerform.Package.Create( ab , string.Empty, packageInfo.version, packageInfo.crc, download.Sort, download.Sort, null, null );
					}
					else {
						packageTree.Remove( filePath );
					}
					NBase.NProcess.NPerform.Package.SetDownload(package);

					if( false == Static.Instance.DownloadInfo.WriteDownload( package.Path, package.CRC, package.Version, false )) {
						onWriteFail( download, packDownload.Sort );
						return;
					}
				}
				return;
			}

			TableInfo tableInfoDownload = download as TableInfo;
			Swift.Infra.Static.Trace.OnDownload( www.BytesDownloaded, string.Empty, www.Error, tableInfoDownload.Bytes, (int)Application.internetReachability );
			if ( www.Error != null ) {

				Debug.Log("DownloadFail : " + download.URL + " / " + www.Error);
				NBase.NObject.Static.Instance.Downloader.CancelDownload( tableInfoDownload.Sort );
				return;

			}
			// The same seven-character removal as the planning pass, giving a path relative to
			// rootPath.
			string realPath = tableInfoDownload.Name.Substring(7);

			// A rooted path or a ".." segment would write outside rootPath, so such a path is
			// refused and handled as a write failure.
			if ( false == IsRelativeInsideRoot( realPath ) ) {
				Debug.LogError( "Wrong Download Path : " + tableInfoDownload.Name );
				onWriteFail( download, tableInfoDownload.Sort );
				return;
			}

			// Clears ReadOnly so the delete and overwrite below can succeed. A failure here is
			// only logged, and the write is still attempted.
			try{
				string fullPath = NBase.NObject.Package.rootPath + realPath;
				if (System.IO.File.Exists(fullPath))
				{
					System.IO.FileAttributes attrMask = System.IO.File.GetAttributes(fullPath);
					attrMask &= ~System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fullPath, attrMask);
				}
			}catch(Exception exception)
			{
				Debug.LogError (exception.ToString ());
				Crittercism.LogHandledException (exception);
			}

			try{
				// Throwing inside this try sends a shortage of disk space through the same catch
				// as I/O errors, which sets writeResult to false.
				if ( www.BytesDownloaded > LoadResourceReady.GetFreeBytes() ) {
					throw new LoadResourceReady.DiskFullException();
				}
				// The hash of .tbl and .ifl files is only logged as a breadcrumb. It is never
				// compared with the CRC.
				if (realPath.EndsWith (".tbl") || realPath.EndsWith (".ifl")) {
					uint hashvalue = Swift.Infra.IO.Hash.Get (www.Bytes);
					Trace.Breadcrumb("mem hash: " + hashvalue + " len: " + www.Bytes.Length + " file: " + realPath);
				}
				string filePath = NBase.NObject.Package.rootPath + realPath;
				// A failed delete is only noted, because WriteAllBytes can still overwrite the
				// file.
				if (System.IO.File.Exists (filePath)) {
					try {
						System.IO.File.Delete(filePath);
					} catch {
						Trace.Breadcrumb ("Failed to delete : " + realPath);
					}
				}
				System.IO.File.WriteAllBytes( filePath, www.Bytes );
				writeResult = true;
			}catch(Exception e)
			{
				writeResult = false;
				Debug.LogError (e.ToString ());
				Crittercism.LogHandledException (e);
			}

			// The entry leaves downloadTableTree only after both the file and its record have been
			// written.
			if (writeResult) {
				if ( false == Static.Instance.DownloadInfo.WriteDownload( realPath, tableInfoDownload.CRC, tableInfoDownload.Version, false ) ) {
					writeResult = false;
				}
				else {
					downloadTableTree.Remove(tableInfoDownload.Name);
				}
			}

			// Removes any partly written file, ignoring errors, so a later run does not find a
			// file without a matching record.
			if( false == writeResult ) {
				try {
					System.IO.File.Delete( NBase.NObject.Package.rootPath + realPath );
				} catch (Exception) {}
				onWriteFail( download, tableInfoDownload.Sort );
				return;
			}
		}
		/// <summary>
		/// For example, "data/a.tbl" passes, while "../a.tbl", "a\\..\\b", a rooted path or an
		/// empty path fails. Both '/' and '\\' are treated as separators.
		/// </summary>
		private static bool IsRelativeInsideRoot( string relativePath )
		{
			if ( string.IsNullOrEmpty( relativePath ) || System.IO.Path.IsPathRooted( relativePath ) ) {
				return false;
			}
			foreach ( var segment in relativePath.Split( '/', '\\' ) ) {
				if ( segment == ".." ) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sums the Bytes of whatever is still pending. These sizes were filled in before the
		/// popup, and an item that was never given a size adds 0.
		/// </summary>
		private long GetBytesToDownload()
		{
			long downloadBytes = 0;
			foreach( var pair in downloadTree ) {
				downloadBytes += pair.Value.Bytes;
			}
			
			foreach( var pair in downloadPackTree ) {
				downloadBytes += pair.Value.Bytes;
			}
			
			foreach( var pair in downloadTableTree ) {
				downloadBytes += pair.Value.Bytes;
			}

			return downloadBytes;
		}

		/// <summary>
		/// The version and CRC of one bundle from AssetBundle.xml, used to record bundles that
		/// arrive inside packs.
		/// </summary>
		private struct PackageInfo
		{
			public int version;
			public uint crc;
		}
	}
}
}
}
}
}
