/*
 * Fetches the resource and table manifests, works out which files are missing locally, asks the
 * user to confirm the download size, then downloads and records the files. The ExternTable
 * constructor either reports Complete at once or clears the download records and attaches a
 * Component. The Component's Start builds the work sets and runs the AsyncRun coroutine. AsyncRun
 * parses both manifests into ResourceInfo objects and fills three work sets (single bundles, packs
 * and table files), and the download callbacks remove items from those sets as they finish. While
 * any pack is still needed, single files are not queued, because they arrive by unpacking packs.
 * The result is read back through Complete, Error and bytesToDownload.
 */
namespace NGameProcess.NTitle.NState.NDownloader {
	using ClientLogic.NXml;
	using NBase;
	using NBase.NFileCache.NFeature;
	using NBase.NFileCache.NFunction;
	using NBase.NObject;
	using static NBase.NObject.Downloader;
	using NBase.NProcess.NPerform;
	using NGameObject.NObject.NTitle.NControl;
	using Swift;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using UnityEngine;
    using ClientLogic.Table.NFlyweight.NLanguage;
	using Config = NBase.NFileCache.NFunction.Config;
	using Package = NBase.NObject.Package;
	using Static = NGameProcess.NTitle.NState.Static;
	using Version = ClientLogic.NXml.Version;

    // ------
    // Compatible

    // DLL上ExternTable取得処理
    internal class ExternTable : ALogicObject, LoadResourceReady.IDownloader {
		/// <summary>
		/// リソースダウンロードホルダー.
		/// </summary>
		private class ResourceInfo {

			/// <summary>
			/// One manifest entry, with its numeric fields parsed once in the constructor and
			/// read-only after that.
			/// </summary>
			public class Data {

				public Data(string path, string crc, uint legacyCRC, string version, string size) {
					Path = path;
					// CRC is parsed as a 64-bit number and then narrowed to uint, so unsigned
					// values above int.MaxValue keep their value: 4000000000 stays 4000000000. A
					// non-numeric string throws FormatException, which aborts the whole manifest
					// parse.
					CRC = (uint)Convert.ToInt64(crc);
					LegacyCRC = legacyCRC;
					// Version must fit in an int. Size is a byte count held as a long.
					Version = Convert.ToInt32(version);
					Size = Convert.ToInt64(size);
				}

				public string Path {
					get;
					private set;
				}

				public uint CRC {
					get;
					private set;
				}

				public uint LegacyCRC {
					get;
					private set;
				}

				public int Version {
					get;
					private set;
				}

				public long Size {
					get;
					private set;
				}

			}

			/// <summary>
			/// 実体ファイル用データリスト.
			/// </summary>
			public List<Data> AssetBundleList {
				get;
				private set;
			}

			/// <summary>
			/// インフォファイル用データリスト.
			/// </summary>
			public List<Data> InfoList {
				get;
				private set;
			}

			/// <summary>
			/// パッククラスのCRC.
			/// </summary>
			public string PackVersion {
				get;
				private set;
			}

			/// <summary>
			/// パック総数.
			/// </summary>
			public int PackTotal {
				get;
				private set;
			}

			/// <summary>
			/// パックのサイズ.
			/// </summary>
			public Dictionary<string, long> PackSizeList {
				get;
				private set;
			}

			/// <summary>
			/// 共通パックファイル数.
			/// </summary>
			public int CommonPacketCount {
				get;
				private set;
			}

			/// <summary>
			/// データパックファイル数.
			/// </summary>
			public int DataPacketCount {
				get;
				private set;
			}

			/// <summary>
			/// An empty or null manifest leaves both lists empty, PackTotal at its default of 0 and
			/// PackVersion empty. Callers can therefore build a ResourceInfo even when no manifest
			/// was fetched.
			/// </summary>
			public ResourceInfo(string assetBundleXmlText, bool hd) {
				AssetBundleList = new List<Data>();
				InfoList = new List<Data>();
				PackSizeList = new Dictionary<string, long>(32);
				CommonPacketCount = 0;
				DataPacketCount = 0;
				PackVersion = string.Empty;

				if (string.IsNullOrEmpty(assetBundleXmlText)) {
					return;
				}
				Load(assetBundleXmlText, hd);
			}

			/// <summary>
			/// 読み込み.
			/// </summary>
			private void Load(string xmlText, bool hd) {

				XmlDocument xmlDoc = new XmlDocument();
				// Clearing the resolver stops the parser from fetching external DTDs or entities
				// named in the downloaded text.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlText);

				// Root and its Pack child are required. A missing element, or a Pack without a CRC
				// attribute, throws out of Load.
				XmlElement rootNode = xmlDoc["Root"];

				// PackTotal sums the Count attributes of Common, the chosen resolution block and
				// DataPack. It is the declared pack count, not the number of child entries listed.
				PackTotal = 0;

				// パック情報を取得
				XmlElement packNode = rootNode["Pack"];
				PackVersion = packNode.Attributes["CRC"].Value;

				// 共通パック情報を取得
				XmlElement commonNode = rootNode["Common"];
				if (commonNode != null) {
					// The child entries only supply pack sizes for the download estimate. They
					// share the PackSizeList keys, so a name repeated across Common, Hd/Sd and
					// DataPack throws ArgumentException from Add.
					CommonPacketCount = Convert.ToInt32(commonNode.Attributes["Count"].Value);
					PackTotal += CommonPacketCount;
					if (commonNode.HasChildNodes) {
						foreach (XmlNode node in commonNode.ChildNodes) {
							string fileName = node.Attributes["Name"].Value;
							string size = node.Attributes["Size"].Value;
							long longSize = Convert.ToInt64(size);
							PackSizeList.Add(fileName, longSize);
						}
					}
				}

				// 解像度パック情報
				string resolutionTag = hd ? "Hd" : "Sd";
				// Only the block for the current resolution is read. The other block's packs are
				// neither counted nor sized.
				XmlElement resolutionNode = rootNode[resolutionTag];
				if (resolutionNode != null) {
					PackTotal += Convert.ToInt32(resolutionNode.Attributes["Count"].Value);
					if (resolutionNode.HasChildNodes) {
						foreach (XmlNode node in resolutionNode.ChildNodes) {
							string fileName = node.Attributes["Name"].Value;
							string size = node.Attributes["Size"].Value;
							long longSize = Convert.ToInt64(size);
							PackSizeList.Add(fileName, longSize);
						}
					}
				}

				// データパック情報
				XmlElement dataPackNode = rootNode["DataPack"];
				if (dataPackNode != null) {
					// AsyncRun uses DataPacketCount as the number of leading common_info packs for
					// the table manifest.
					DataPacketCount = Convert.ToInt32(dataPackNode.Attributes["Count"].Value);
					PackTotal += DataPacketCount;
					if (dataPackNode.HasChildNodes) {
						foreach (XmlNode node in dataPackNode.ChildNodes) {
							string fileName = node.Attributes["Name"].Value;
							string size = node.Attributes["Size"].Value;
							long longSize = Convert.ToInt64(size);
							PackSizeList.Add(fileName, longSize);
						}
					}
				}

				// This second pass picks out single files. The Pack, Common, Hd, Sd and DataPack
				// elements match neither name test below.
				foreach (XmlNode node in rootNode.ChildNodes) {

					// 実体ファイル
					if (node.Name == "AssetBundle") {
						string path = node.Attributes["Path"].Value;

						// The prefix test is case-insensitive and needs at least three characters,
						// or Substring throws. With hd true, "HD.ui/title" is kept as "ui/title";
						// with hd false it is dropped.
						string head = path.ToLower().Substring(0, 3);
						if (head == "hd.") {
							if (!hd) {
								continue;
							}
							path = path.Substring(3);
						} else if (head == "sd.") {
							if (hd) {
								continue;
							}
							path = path.Substring(3);
						} else if (head == "dat") {
							// 処理なし
						} else {
							// Any other prefix loses its first seven characters, the length of
							// "common/", so "common/font" becomes "font".
							path = path.Substring(7);
						}

						string crc = node.Attributes["CRC"].Value;
						// legacyCRC is optional. When it is absent, the entry keeps 0.
						XmlAttribute legacyCRCNode = node.Attributes["legacyCRC"];
						string version = node.Attributes["Version"].Value;
						string size = node.Attributes["Size"].Value;
						uint legacyCRCUint = 0U;
						
						if (legacyCRCNode != null) {
							legacyCRCUint = (uint)Convert.ToInt64(legacyCRCNode.Value);
						}
						
						AssetBundleList.Add(new Data(path, crc, legacyCRCUint, version, size));

					// テーブルファイル
					} else if (!(node.Name != "Info") || !(node.Name != "Data")) {
						string path = node.Attributes["Path"].Value;
						string crc = node.Attributes["CRC"].Value;
						XmlAttribute legacyCRCNode = node.Attributes["legacyCRC"];
						string version = node.Attributes["Version"].Value;
						string size = node.Attributes["Size"].Value;
						uint legacyCRCUint = 0U;

						if (legacyCRCNode != null) {
							legacyCRCUint = (uint)Convert.ToInt64(legacyCRCNode.Value);
						}

						InfoList.Add(new Data(path, crc, legacyCRCUint, version, size));
					}
				}
			}
		}

		/// <summary>
		/// ダウンロードパック情報.
		/// </summary>
		private class Pack : IDownload {
			public Pack() {
			}

			/// <summary>
			/// OnDownload uses Table to choose between WriteTablePack and WritePack, and passes it
			/// to WriteDownload for every unpacked file.
			/// </summary>
			public bool Table {
				get;
				set;
			}

			public string Name {
				get;
				set;
			}

			public Sort Sort {
				get;
				set;
			}

			public string URL {
				get;
				set;
			}

			public long Bytes {
				get;
				set;
			}

			public GetAssetBundleInfo EventGetAssetBundleInfo {
				get {
					return null;
				}
			}

			public OnDownload EventOnDownload {
				get;
				set;
			}
		}

		/// <summary>
		/// ダウンロードテーブル情報.
		/// </summary>
		private class TableInfo : IDownload {
			public TableInfo() {
			}

			public string Name {
				get;
				set;
			}

			/// <summary>
			/// CRC and Version are what OnDownload passes to WriteDownload after it saves the file.
			/// </summary>
			public uint CRC {
				get;
				set;
			}

			public int Version {
				get;
				set;
			}

			public Sort Sort {
				get;
				set;
			}

			public string URL {
				get;
				set;
			}

			public long Bytes {
				get;
				set;
			}

			public GetAssetBundleInfo EventGetAssetBundleInfo {
				get {
					return null;
				}
			}

			public OnDownload EventOnDownload {
				get;
				set;
			}
		}

		/// <summary>
		/// コンポーネント.
		/// </summary>
		public class Component : ALogicObjectComponent<ExternTable> {

			/// <summary>
			/// Package情報のペア.
			/// </summary>
			private struct PackageInfo {
				/// <summary>
				/// Holds the version and CRC of a manifest path. OnDownload looks this up to create
				/// and record each file that comes out of a pack.
				/// </summary>
				public int version;
				public uint crc;
			}

			/// <summary>
			/// アセットバンドルデータのペア.
			/// </summary>
			private struct AssetBundleDataPair {
				/// <summary>
				/// defaultResource is true for AssetBundle.xml entries and false for
				/// AssetBundle_Table.xml entries. It selects the completion callback and the
				/// tableDownload flag.
				/// </summary>
				public bool defaultResource;
				public ResourceInfo.Data data;
			}

			/// <summary>
			/// 名前が重複しているものがあるので一時的に保持する.
			/// </summary>
			private Dictionary<string, Package> packageTree = new Dictionary<string, Package>();

			/// <summary>
			/// ダウンロードするもの.
			/// </summary>
			private Dictionary<Package, Package> downloadTree;

			/// <summary>
			/// ダウンロードパック.
			/// </summary>
			private Dictionary<Pack, Pack> downloadPackTree;

			/// <summary>
			/// ダウンロードテーブル.
			/// </summary>
			private Dictionary<string, TableInfo> downloadTableTree;

			/// <summary>
			/// パッケージのCRC保持.
			/// </summary>
			private Dictionary<string, PackageInfo> packageInfoTree;

			/// <summary>
			/// テーブル情報保持.
			/// </summary>
			private Dictionary<string, TableInfo> tableInfoTree;

			/// <summary>
			/// クエリ付加指定.
			/// </summary>
			private bool? antiCache;

			/// <summary>
			/// 開始.
			/// </summary>
			private void Start() {
				// Each run starts from empty work sets. packageTree is created only with the
				// component and is emptied at the end of a successful run.
				NBase.NObject.Static.Instance.PackageContainer.Clear();
				// Pack does not override equality, so each Pack built in AsyncRun is a distinct
				// key, removed by OnDownload when it arrives.
				downloadPackTree = new Dictionary<Pack, Pack>();
				downloadTree = new Dictionary<Package, Package>();
				// packageInfoTree maps a manifest path to its version and CRC, and tableInfoTree
				// maps a table path to its TableInfo. Both are filled only when packs are planned,
				// and OnDownload reads them to account for unpacked files.
				packageInfoTree = new Dictionary<string, PackageInfo>();
				// Holds table files still to fetch, keyed by path. An entry is removed once its
				// file and record are saved.
				downloadTableTree = new Dictionary<string, TableInfo>();
				tableInfoTree = new Dictionary<string, TableInfo>();
				StartCoroutine(AsyncRun());
			}

			/// <summary>
			/// Dev ダウンロード.
			/// </summary>
			private static bool IsDevLocalDownload() {
				// Always returns false, so the table manifest URL gets the anti-cache query
				// whenever antiCache is true.
				return false;
			}

			/// <summary>
			/// Devダウンロード先.
			/// </summary>
			/// <returns>URL</returns>
			private static string GetDevDownloadPath() {
				// Returns the same base as Version.GetResourceURL, so table and resource files
				// share one base URL.
				return Version.GetResourceURL();
			}

			/// <summary>
			/// 非同期実行.
			/// </summary>
			private IEnumerator AsyncRun() {
				// If the user's texture quality differs from the quality recorded for the stored
				// bundles, the stored downloads are deleted before the version check and the new
				// quality is saved.
				Table optionTable = Config.SearchAndCreateTable("Option", "Root");
				string qualityUser = Config.GetCell(optionTable, "TextureQualityUser");
				string qualityAB = Config.GetCell(optionTable, "TextureQualityAB");
				if (qualityUser != qualityAB) {
					Static.Instance.DownloadInfo.DeleteDownloads();
					Config.SetCell(optionTable, "TextureQualityAB", new Cell("Value", qualityUser.ToString()));
					Saver.Save();
				}

				// RemoteResource decides below whether AssetBundle.xml is fetched at all. When it
				// is false, the resource manifest stays empty and only table content is checked.
				NBase.NObject.Static.Instance.RemoteResource = ClientLogic.NXml.Config.ResourcePatchUse;

				// 書き込み先ディレクトリを作る（起動時1回のみ）
				string rootPath = Package.rootPath;
				if (!Directory.Exists(rootPath)) {
					try {
						// At least 1048576 bytes (1 MiB) must be free. The DiskFullException is
						// caught at once and ends the run with the write-failure key, the same as
						// any directory creation error.
						if (LoadResourceReady.GetFreeBytes() < 1048576L) {
							throw new LoadResourceReady.DiskFullException();
						}
						Directory.CreateDirectory(rootPath);
						
					} catch (Exception e) {
						Debug.LogError(e.ToString());
						Crittercism.LogHandledException(e);
						LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
						LogicObject.Complete = true;
						yield break;
					}
				}

				// クエリ付加指定がされていない場合はクエリ指定を行う
				if (antiCache == null) {
					// The value is taken from the version data of the running build only when
					// antiCache has not been set yet. The configured version string must parse as
					// a System.Version.
					Version.Data version = Version.GetData(new System.Version(ClientLogic.NXml.Config.Version));
					antiCache = version.antiCache;
				}

				// Every download started here shares this Sort. The progress loop polls
				// Exist(sort), and a single failure can cancel the whole batch with
				// CancelDownload(sort).
				Sort sort = new Sort("MainDownload");

				// The download screen is optional. Without an object named Download no progress is
				// drawn, but the downloads still run.
				GameObject downloadUI = GameObject.Find("Download");
				if (null != downloadUI) {
					Client.DownloadDisplay downloadDisplay = downloadUI.GetComponent<Client.DownloadDisplay>();
					downloadDisplay.Download.Container.SetActive(true);
					downloadDisplay.Loading.Container.SetActive(false);
					Client.DownloadDisplay.Info downloadControl = downloadDisplay.Download;
					downloadControl.Initialize();
					downloadControl.Description.SetText("CheckVersion", false);
					// Yields one frame so the CheckVersion text appears before the manifest
					// requests start.
					yield return null;
				}


				Table OptionTable = Config.SearchAndCreateTable("Option", "Root");
                int newQuality = int.Parse(Config.GetCell(OptionTable, "TextureQualityUser"));
                // Any quality other than 0 selects HD. int.Parse throws if the stored cell is not
                // a number.
                bool hd = (newQuality == 0) ? false : true;

                string resourceText = string.Empty;
				string tableText = string.Empty;
				if (NBase.NObject.Static.Instance.RemoteResource) {
					// XMLのファイル名
					string assetBundleURL = Version.GetResourceURL() + "AssetBundle.xml";
					if (true == antiCache) {
						// The query is the current time in milliseconds (ticks divided by 10000),
						// so each run requests a distinct URL and caches on the way cannot serve
						// an old manifest.
						assetBundleURL = assetBundleURL + "?anticache=" + DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
					}

					using (WWW www = new WWW(assetBundleURL)) {
						// The request is polled once per frame with no timeout.
						while (!www.isDone) {
							yield return null;
						}
						if (www.error != null) {
							Debug.LogError("AssetBundle.xml failed. url: " + assetBundleURL);
							// Here Error holds the raw WWW error text, not a message key.
							LogicObject.Error = www.error;
							LogicObject.Complete = true;
							yield break;
						}

						// ダウンロード前の状態を記録
						if (!Static.Instance.DownloadInfo.BeginCheck()) {
							Debug.LogError("BeginCheck failed. ");
							LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
							LogicObject.Complete = true;
							yield break;
						}

						// Trimming removes whitespace before the XML declaration, which would
						// otherwise make LoadXml throw.
						resourceText = www.text.Trim();
					}
				}

				// XMLのファイル名
				string tableURL = GetDevDownloadPath() + "AssetBundle_Table.xml";
				if (true == antiCache && !IsDevLocalDownload()) {
					tableURL = tableURL + "?anticache=" + DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				}

				// The table manifest is fetched whether or not RemoteResource is set, and
				// BeginCheck runs again after it.
				using (WWW www = new WWW(tableURL)) {
					while (!www.isDone) {
						yield return null;
					}
					if (www.error != null) {
						Debug.LogError("AssetBundle_Table.xml failed. url: " + tableURL);
						LogicObject.Error = www.error;
						LogicObject.Complete = true;
						yield break;
					}

					// ダウンロード前の状態を記録
					if (!Static.Instance.DownloadInfo.BeginCheck()) {
						Debug.LogError("BeginCheck failed. ");
						LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
						LogicObject.Complete = true;
						yield break;
					}

					tableText = www.text.Trim();
				}

				// データを作る
				ResourceInfo resourceInfo = new ResourceInfo(resourceText, hd);
				// Both manifests go through the same parser and resolution filter. An empty text,
				// as when RemoteResource is false, yields an empty ResourceInfo.
				ResourceInfo tableInfo = new ResourceInfo(tableText, hd);

				// パックが途中で終了したか調べるために総数と現在のパック数が違うかで判断する
				if (Static.Instance.DownloadInfo.Pack.Total != Static.Instance.DownloadInfo.Pack.Tree.Count
				|| Static.Instance.DownloadInfo.Pack.Total == 0
				|| Static.Instance.DownloadInfo.TablePack.Total != Static.Instance.DownloadInfo.TablePack.Tree.Count
				|| Static.Instance.DownloadInfo.TablePack.Total == 0) {

					// Packs are planned only when either pack store is incomplete or was never
					// written (Total 0). Otherwise every single file is checked on its own below.
					foreach (ResourceInfo.Data data in resourceInfo.AssetBundleList) {
						packageInfoTree.Add(data.Path, new PackageInfo() { version = data.Version, crc = data.CRC });
					}

					foreach (ResourceInfo.Data data in tableInfo.AssetBundleList) {
						// Removing before adding lets a table entry replace a resource entry with
						// the same path instead of throwing.
						packageInfoTree.Remove(data.Path);
						packageInfoTree.Add(data.Path, new PackageInfo() { version = data.Version, crc = data.CRC });
					}

					foreach (ResourceInfo.Data data in tableInfo.InfoList) {
						TableInfo download = new TableInfo();
						download.Sort = sort;
						download.Name = data.Path;
						download.CRC = data.CRC;
						download.Version = data.Version;
						download.URL = Version.GetResourceURL() + data.Path;
						download.EventOnDownload = OnDownload;
						tableInfoTree.Add(data.Path, download);
					}

					// 今回のリソースで保持しているパックに変更があったので保持しているパックを削除
					if (resourceInfo.PackVersion.CompareTo(Static.Instance.DownloadInfo.Pack.Version) != 0) {
						// A changed pack CRC means the stored packs no longer match. Emptying the
						// finished-pack list makes every pack download again.
						Static.Instance.DownloadInfo.Pack.Tree.Clear();
					}

					// 今回のテーブルで保持しているパックに変更があったので保持しているパックを削除
					if (tableInfo.PackVersion.CompareTo(Static.Instance.DownloadInfo.TablePack.Version) != 0) {
						Static.Instance.DownloadInfo.TablePack.Tree.Clear();
					}

					// 今回作成するパック情報を記録
					if (!Static.Instance.DownloadInfo.WritePack(resourceInfo.PackVersion, resourceInfo.PackTotal)) {
						LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
						LogicObject.Complete = true;
						yield break;
					}

					if (!Static.Instance.DownloadInfo.WriteTablePack(tableInfo.PackVersion, tableInfo.PackTotal)) {
						LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
						LogicObject.Complete = true;
						yield break;
					}

					// ダウンロードしていないパック一覧を作る
					for (int i = 0; i < resourceInfo.PackTotal; i++) {
						// Packs are numbered from 1 with three digits. The first CommonPacketCount
						// go under common/, and the rest restart at 1 under hd/ or sd/. With
						// CommonPacketCount 3, PackTotal 5 and hd true, this gives common/pack_001
						// to common/pack_003, then hd/pack_001 and hd/pack_002.
						int order = i + 1;
						string packFile = string.Format("common/pack_{0}.bin", order.ToString("000"));
						if (i >= resourceInfo.CommonPacketCount) {
							order -= resourceInfo.CommonPacketCount;
							string subDir = (hd) ? "hd/" : "sd/";
							packFile = string.Format("{0}pack_{1}.bin", subDir, order.ToString("000"));
						}

						// ダウンロード済みのパックはパス
						if (Static.Instance.DownloadInfo.Pack.Tree.ContainsKey(packFile)) {
							// A pack already in the stored tree is written into the new record and
							// not queued again.
							Static.Instance.DownloadInfo.WritePack(packFile);
							continue;
						}

						Pack download = new Pack();
						download.Table = false;
						download.Sort = sort;
						download.Name = packFile;
						// Resource packs are fetched from Pack/ under the resource URL, and table
						// packs from DataPack/.
						download.URL = Version.GetResourceURL() + "Pack/" + packFile;
						download.EventOnDownload = OnDownload;
						downloadPackTree.Add(download, download);
					}

					for (int i = 0; i < tableInfo.PackTotal; i++) {
						int order = i + 1;
						string packFile = string.Format("common_info/pack_{0}.bin", order.ToString("000"));
						// Table packs follow the same scheme with DataPacketCount leading
						// common_info/ packs. With DataPacketCount 2, PackTotal 3 and sd, this
						// gives common_info/pack_001, common_info/pack_002 and sd/pack_001.
						if (i >= tableInfo.DataPacketCount) {
							order -= tableInfo.DataPacketCount;
							string subDir = (hd) ? "hd/" : "sd/";
							packFile = string.Format("{0}pack_{1}.bin", subDir, order.ToString("000"));
						}

						// ダウンロード済みのパックはパス
						if (Static.Instance.DownloadInfo.TablePack.Tree.ContainsKey(packFile)) {
							Static.Instance.DownloadInfo.WriteTablePack(packFile);
							continue;
						}

						Pack download = new Pack();
						download.Table = true;
						download.Sort = sort;
						download.Name = packFile;
						download.URL = GetDevDownloadPath() + "DataPack/" + packFile;
						download.EventOnDownload = OnDownload;
						downloadPackTree.Add(download, download);
					}

				}

				// Resource bundles come first and table bundles second. The flag on each pair
				// records which manifest the entry came from.
				List<AssetBundleDataPair> totalAssetBundleList = new List<AssetBundleDataPair>();
				foreach (ResourceInfo.Data data in resourceInfo.AssetBundleList) {
					totalAssetBundleList.Add(new AssetBundleDataPair() { defaultResource = true, data = data});
				}
				foreach (ResourceInfo.Data data in tableInfo.AssetBundleList) {
					totalAssetBundleList.Add(new AssetBundleDataPair() { defaultResource = false, data = data});
				}

				Dictionary<string, long> bundleSizeList = new Dictionary<string, long>(64);

				foreach (AssetBundleDataPair pair in totalAssetBundleList) {
					ResourceInfo.Data data = pair.data;
					NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceData resourceData = new NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceData(data.Path, data.CRC, data.LegacyCRC, data.Version);

					string url;
					if (pair.defaultResource) {
						url = Version.GetResourceURL() + data.Path;
					} else {
						url = GetDevDownloadPath() + data.Path;
					}

					string realPath = null;
					// This prefix test is case-sensitive and runs on Path as Load stored it.
					// hd./sd. entries for the other resolution are skipped, names starting "com"
					// lose the length of "common/", and all others are used as they are.
					string head = data.Path.Substring(0, 3);
					if (head == "hd.") {
						if (!hd) {
							continue;
						}
						realPath = data.Path.Substring(3);

					} else if (head == "sd.") {
						if (hd) {
							continue;
						}
						realPath = data.Path.Substring(3);
					} else if (head == "com") {
						realPath = data.Path.Substring("common/".Length);
					} else {
						realPath = data.Path;
					}

					// Sizes are keyed by realPath, the path given to Package.Create, so the
					// estimate below can find them through Package.Path. A realPath that appears
					// twice throws ArgumentException.
					bundleSizeList.Add(realPath, data.Size);

					bool tableDownload = true;
					if (pair.defaultResource) {
						tableDownload = false;
					}

					bool exist = Static.Instance.DownloadInfo.CheckDownload(realPath, data.CRC, data.LegacyCRC, data.Version, tableDownload);
					// Single bundles are queued only when no pack is pending. A missing file gets
					// a Package with the callback for its manifest, and a present file is marked
					// downloaded at once.
					if (downloadPackTree.Count == 0) {
						if (!exist) {
							if (tableDownload) {
								Package package = NBase.NProcess.NPerform.Package.Create(realPath, url, data.Version, data.CRC, sort, sort, OnCompleteTableResource, OnFailureResource);
								downloadTree.Add(package, package);
							} else {
								Package package = NBase.NProcess.NPerform.Package.Create(realPath, url, data.Version, data.CRC, sort, sort, OnCompleteResource, OnFailureResource);
								downloadTree.Add(package, package);
							}
						} else {
							Package package = NBase.NProcess.NPerform.Package.Create(realPath, url, data.Version, data.CRC, sort, sort, null, null);
							NBase.NProcess.NPerform.Package.SetDownload(package);
						}
					} else {
						// While packs are pending, the file is expected inside a pack. Its Package
						// is parked in packageTree under the manifest path until OnDownload claims
						// it or the run ends.
						Package package = NBase.NProcess.NPerform.Package.Create(realPath, url, data.Version, data.CRC, sort, sort, null, null);
						string key = data.Path;
						packageTree.Add(key, package);
					}
				}

				// Table sizes are always recorded, but a table file is queued only when no pack is
				// pending.
				foreach (ResourceInfo.Data data in tableInfo.InfoList) {
					bundleSizeList.Add(data.Path, data.Size);
					NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceData resourceData = new NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceData(data.Path, data.CRC, data.LegacyCRC, data.Version);

					string realPath = data.Path;

					bool exist = Static.Instance.DownloadInfo.CheckDownload(realPath, data.CRC, data.LegacyCRC, data.Version, true);
					if (downloadPackTree.Count == 0) {
						if (exist) {
							downloadTableTree.Remove(data.Path);
						} else {
							TableInfo download = new TableInfo();
							download.Sort = sort;
							download.Name = data.Path;
							download.CRC = data.CRC;
							download.Version = data.Version;
							download.URL = GetDevDownloadPath() + data.Path;
							download.EventOnDownload = OnDownload;
							downloadTableTree.Add(data.Path, download);
						}
					}
				}

				if (downloadTree.Count > 0 || downloadPackTree.Count > 0 || downloadTableTree.Count > 0) {
					// An item with no known size counts as 0 bytes, because TryGetValue sets the
					// out value to its default.
					long downloadBytes = 0;

					foreach (KeyValuePair<Package, Package> pair in downloadTree) {

						long size = 0;
						string path = pair.Key.Path;
						bundleSizeList.TryGetValue(path, out size);
						pair.Value.Bytes = size;

						downloadBytes += size;
					}

					foreach (KeyValuePair<Pack, Pack> pair in downloadPackTree) {

						long size = 0;
						string name = pair.Key.Name;
						// A pack's size is looked up in the resource manifest first and the table
						// manifest second.
						bool get = resourceInfo.PackSizeList.TryGetValue(name, out size);
						if (!get) {
							tableInfo.PackSizeList.TryGetValue(name, out size);
						}
						pair.Value.Bytes = size;

						downloadBytes += size;
					}

					foreach (KeyValuePair<string, TableInfo> pair in downloadTableTree) {

						long size = 0;
						string path = pair.Value.Name;
						bundleSizeList.TryGetValue(path, out size);
						pair.Value.Bytes = size;

						downloadBytes += size;
					}

					NGameObject.NObject.Title scene = NGameObject.NObject.Static.Instance.Title;
					scene.WifiWarningPopup.Result = WifiWarningPopup.EResult.Enabled;

					// Whole mebibytes by integer division, with a minimum of 1. 5,500,000 bytes
					// gives 5, and 500,000 bytes gives 0, shown as 1. The "#,###" format adds
					// group separators, so 1234 shows as 1,234.
					float downloadMB = Mathf.Max(1f, (float)(downloadBytes / 1024L / 1024L));
					string format = Language.Static.Instance.GetMessage("UIWifiWarningPopup_Description");
					string message = string.Format(format, downloadMB.ToString("#,###"));

					scene.WifiWarningPopup.Control.Title.Enable();
					scene.WifiWarningPopup.Control.MaintenanceTitle.Disable();
					scene.WifiWarningPopup.Control.TextDisc.SetText(message, false);
					scene.WifiWarningPopup.Control.Enable();
					// The popup's Result is set to Enabled before showing, and this loop waits
					// while it still reads Enabled.
					while (scene.WifiWarningPopup.Result == WifiWarningPopup.EResult.Enabled) {
						yield return null;
					}

					// After the popup closes, every item is queued. The code does not branch on
					// the popup's final Result.
					scene.WifiWarningPopup.Control.Disable();
					yield return null;

					foreach (KeyValuePair<Package, Package> pair in downloadTree) {
						// Bundles start through PostDownload with their callbacks. Packs and table
						// files go to the shared downloader, where OnDownload handles them.
						NBase.NProcess.NPerform.Package.PostDownload(pair.Value);
					}

					foreach (KeyValuePair<Pack, Pack> pair in downloadPackTree) {
						NBase.NObject.Static.Instance.Downloader.AddDownload(pair.Value);
					}

					foreach (KeyValuePair<string, TableInfo> pair in downloadTableTree) {
						NBase.NObject.Static.Instance.Downloader.AddDownload(pair.Value);
					}
				}

				// The total is taken after queueing, so progress is this total minus what is left
				// in the three sets.
				int totalDownloadCount = downloadTree.Count + downloadPackTree.Count + downloadTableTree.Count;

				// If EndCheck fails, the run ends with the write-failure key before waiting on any
				// download.
				if (!Static.Instance.DownloadInfo.EndCheck()) {
					LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
					LogicObject.Complete = true;
					yield break;
				}

				while (NBase.NObject.Static.Instance.Downloader.Exist(sort)) {
					IWWW www = NBase.NObject.Static.Instance.Downloader.CurrentWWW;
					if (www != null && null != downloadUI) {
						// With 10 items queued and 4 still pending, completeCount is 6, the ratio
						// is 0.6 and the status shows 60%. The detail slider tracks the current
						// transfer.
						int completeCount = totalDownloadCount - downloadTree.Count - downloadPackTree.Count - downloadTableTree.Count;

						string msg = Language.Static.Instance.GetMessage("UITitle_DownloadDesc");
						string formatMsg = string.Format(msg, completeCount, totalDownloadCount);

						float ratio = (float)completeCount / (float)totalDownloadCount;
						if (ratio < 0f) {
							ratio = 0f;
						}

						Client.DownloadDisplay downloadDisplay = downloadUI.GetComponent<Client.DownloadDisplay>();
						if (!downloadDisplay.Loading.Container.activeSelf) {
							downloadDisplay.Loading.Container.SetActive(false);
							downloadDisplay.Download.Container.SetActive(true);
						}

						Client.DownloadDisplay.Info downloadControl = downloadDisplay.Download;
						downloadControl.Description.SetText(formatMsg, false);
						downloadControl.Slider.SetValue(ratio);
						downloadControl.DetailSlider.SetValue(www.Progress);
						downloadControl.Status.SetText(((int)(ratio * 100f)) + "%", false);
					}

					yield return null;
				}

				// ダウンロードに失敗していた場合はエラーにする
				if (downloadTree.Count > 0 || downloadPackTree.Count > 0 || downloadTableTree.Count > 0) {
					// Anything still in a set once the downloader holds nothing for this Sort
					// means a download failed or was cancelled. A failure that set no message gets
					// the generic failure key.
					if (string.IsNullOrEmpty(LogicObject.Error)) {
						LogicObject.Error = "UIWifiWarningPopup_Description_Failure";
					}

					// The space needed is the remaining bytes plus a 30 MiB (31,457,280 byte)
					// margin.
					LogicObject.bytesToDownload = GetBytesToDownload() + (30L * 1024L * 1024L);
					LogicObject.Complete = true;
					yield break;
				}

				LogicObject.Complete = true;

				// ダウンロードが完了済み. DownloadTreeに入らなかったものをDownload扱いにする
				foreach (KeyValuePair<string, Package> pair in packageTree) {
					// This runs only on success. Packages parked in packageTree that no pack
					// claimed are marked downloaded, then the tree is emptied.
					NBase.NProcess.NPerform.Package.SetDownload(pair.Value);
				}
				packageTree.Clear();
			}

			/// <summary>
			/// リソースダウンロードに失敗.
			/// </summary>
			/// <param name="package">Package.</param>
			/// <param name="error">エラー</param>
			private void OnFailureResource(Package package, string error) {
				// Cancels every download in the package's Sort, so one failure stops the batch.
				// The package stays in downloadTree, which sends AsyncRun down its failure path
				// afterwards.
				LogicObject.Error = error;
				NBase.NObject.Static.Instance.Downloader.CancelDownload(package.Sort);
				NBase.NProcess.NPerform.Package.Destroy(package);
			}

			/// <summary>
			/// リソースダウンロードに成功.
			/// </summary>
			private void OnCompleteResource(Package package) {
				// The package is removed before its record is written. If writing fails,
				// OnFailureResource cancels the batch.
				downloadTree.Remove(package);

				bool success = Static.Instance.DownloadInfo.WriteDownload(package.Path, package.CRC, package.Version, false);
				if (!success) {
					OnFailureResource(package, "UIWifiWarningPopup_Description_WriteFailure");
				}
			}

			private void OnCompleteTableResource(Package package) {
				downloadTree.Remove(package);

				// Same as OnCompleteResource, but records the file as a table download.
				bool success = Static.Instance.DownloadInfo.WriteDownload(package.Path, package.CRC, package.Version, true);
				if (!success) {
					OnFailureResource(package, "UIWifiWarningPopup_Description_WriteFailure");
				}
			}

			/// <summary>
			/// ディスクへの書き込み失敗時の処理.
			/// </summary>
			private void onWriteFail(IDownload download, Sort sort) { 
				// Ends the run at once with the write-failure key, records the remaining bytes
				// plus this item's size as the space needed, and cancels the batch.
				LogicObject.Error = "UIWifiWarningPopup_Description_WriteFailure";
				LogicObject.Complete = true;
				LogicObject.bytesToDownload = GetBytesToDownload() + download.Bytes;
				NBase.NObject.Static.Instance.Downloader.CancelDownload(sort);

				Debug.Log("DownloadFail: " + download.URL + " / " + LogicObject.Error);

			}

			/// <summary>
			/// ダウンロード成功イベント.
			/// </summary>
			private void OnDownload(IDownload download, IWWW www, bool cancel) {
				bool res = false;

				Pack pack = download as Pack;
				if (pack != null) {
					// The transfer is reported before the error check, so failed transfers are
					// reported too.
					Swift.Infra.Static.Trace.OnDownload(www.BytesDownloaded, string.Empty, www.Error, pack.Bytes, (int)Application.internetReachability);
					if (www.Error != null) {
						Debug.Log("DownloadFail : " + download.URL + " / " + www.Error);
						// A failed pack stays in downloadPackTree and the batch is cancelled, so
						// AsyncRun reports a failure after its progress loop.
						NBase.NObject.Static.Instance.Downloader.CancelDownload(pack.Sort);
						return;
					}
					// The pack is removed before it is unpacked. If a later step fails,
					// onWriteFail adds this pack's bytes back into bytesToDownload.
					downloadPackTree.Remove(pack);

					// Free space must be at least the packed size before unpacking starts.
					if (LoadResourceReady.GetFreeBytes() < www.BytesDownloaded) {
						onWriteFail(download, pack.Sort);
						return;
					}

					List<string> resourceList = new List<string>();

					// Unpack writes under Package.rootPath, and resourceList collects the names it
					// reports. Each name is recorded below.
					bool unpack = NBase.NObject.Pack.Unpack(www.Bytes, Package.rootPath, resourceList);
					if (!unpack) {
						onWriteFail(download, pack.Sort);
						return;
					}

					// The pack itself is recorded before its files, in the table or the resource
					// pack store depending on Table.
					if (pack.Table) {
						if (!Static.Instance.DownloadInfo.WriteTablePack(pack.Name)) {
							onWriteFail(download, pack.Sort);
							return;
						}
					} else {
						if (!Static.Instance.DownloadInfo.WritePack(pack.Name)) {
							onWriteFail(download, pack.Sort);
							return;
						}
					}

					foreach (string resource in resourceList) {

						string path = null;
						// The lookup key drops a leading "common/" (the first-three-character test
						// ignores case), keeps names starting "dat", and drops the first three
						// characters of any other name. A name shorter than three characters
						// throws.
						if (resource.Substring(0, 3).ToLower() == "com") {
							path = resource.Substring("common/".Length);
						} else if (resource.Substring(0, 3).ToLower() == "dat") {
							path = resource;
						} else {
							path = resource.Substring(3);
						}

						PackageInfo info;
						bool find = packageInfoTree.TryGetValue(path, out info);

						// Names not in packageInfoTree are tried as table files by their full
						// name. A name found in neither map is logged and skipped.
						if (!find) {
							TableInfo tableInfo;
							find = tableInfoTree.TryGetValue(resource, out tableInfo);
							if (!find) {
								Debug.LogError("Wrong Download Info : " + resource);
								continue;
							}
							string tablePath;
							if (tableInfo.Name.Substring(0, 3).ToLower() == "com") {
								tablePath = tableInfo.Name.Substring("common/".Length);
							} else {
								tablePath = tableInfo.Name;
							}
							if (!Static.Instance.DownloadInfo.WriteDownload(tablePath, tableInfo.CRC, tableInfo.Version, pack.Table)) {
								onWriteFail(download, pack.Sort);
								return;
							}
							continue;
						}

						// 同名のファイルがバージョン違いであるので今回のダウンロード済みパックで
						// 置き換わったものとして同名があれば消す
						Package value = null;
						// packageTree is probed with the full unpacked name. A parked Package is
						// taken out so the end-of-run sweep does not mark it again; otherwise a
						// new Package with no URL is built from the manifest version and CRC.
						bool get = packageTree.TryGetValue(resource, out value);
						if (!get) {
							value = NBase.NProcess.NPerform.Package.Create(path, string.Empty, info.version, info.crc, download.Sort, download.Sort, null, null);
						} else {
							packageTree.Remove(resource);
						}

						NBase.NProcess.NPerform.Package.SetDownload(value);
						if (!Static.Instance.DownloadInfo.WriteDownload(value.Path, value.CRC, value.Version, pack.Table)) {
							onWriteFail(download, pack.Sort);
							return;
						}

					}
				} else {
					// Anything that is not a Pack is handled as a TableInfo.
					TableInfo tableInfo = download as TableInfo;
					Swift.Infra.Static.Trace.OnDownload(www.BytesDownloaded, string.Empty, www.Error, tableInfo.Bytes, (int)Application.internetReachability);
					if (www.Error != null) {
						Debug.Log("DownloadFail : " + download.URL + " / " + www.Error);
						NBase.NObject.Static.Instance.Downloader.CancelDownload(tableInfo.Sort);
						return;
					}

					string path = tableInfo.Name;
					// A table name that would resolve outside Package.rootPath, for example one
					// containing ../, is refused and handled as a write failure.
					if (!IsUnderRootPath(path)) {
						Debug.LogError("Invalid table path : " + path);
						onWriteFail(download, tableInfo.Sort);
						return;
					}
					// Clearing the read-only flag lets the old file be deleted and replaced. A
					// failure here is only logged.
					try {
						string filePath = Package.rootPath + path;
						if (File.Exists(filePath)) {
							FileAttributes attributes = File.GetAttributes(filePath);
							attributes &= ~FileAttributes.ReadOnly;
							File.SetAttributes(filePath, attributes);
						}
					} catch (Exception e) {
						Debug.LogError(e.ToString());
						Crittercism.LogHandledException(e);
					}

					try {
						// If free space is below the downloaded size, this throws, and the catch
						// below turns it into a failed write.
						if (LoadResourceReady.GetFreeBytes() < www.BytesDownloaded) {
							throw new LoadResourceReady.DiskFullException();
						}

						if (path.EndsWith(".tbl") || path.EndsWith(".ifl")) {
							// For .tbl and .ifl files, a hash of the downloaded bytes is left as a
							// breadcrumb together with the length and path.
							uint hash = Swift.Infra.IO.Hash.Get(www.Bytes);
							Swift.Infra.Trace.Breadcrumb("mem hash: " + hash + " len: " + www.Bytes.Length + " file: " + path);
						}

						string filePath = Package.rootPath + path;
						if (File.Exists(filePath)) {
							try {
								// A failed delete is only noted. WriteAllBytes below still tries
								// to overwrite the file.
								File.Delete(filePath);
							} catch {
								Swift.Infra.Trace.Breadcrumb("Failed to delete : " + path);
							}
						}

						File.WriteAllBytes(filePath, www.Bytes);
						res = true;
					} catch (Exception e) {
						res = false;
						Debug.LogError(e.ToString());
						Crittercism.LogHandledException(e);
					}

					// The entry leaves downloadTableTree only after both the file and its record
					// are written.
					if (res) {
						if (!Static.Instance.DownloadInfo.WriteDownload(path, tableInfo.CRC, tableInfo.Version, true)) {
							res = false;
						} else {
							downloadTableTree.Remove(tableInfo.Name);
						}
					}

					if (!res) {
						// On any failure, the possibly partial file is deleted with errors
						// ignored, and onWriteFail ends the batch.
						try {
							File.Delete(Package.rootPath + path);
						} catch (Exception) {
						}
						onWriteFail(download, tableInfo.Sort);
					}
				}
			}

			/// <summary>
			/// 書き込み先がルートディレクトリ以下に収まるか.
			/// </summary>
			private static bool IsUnderRootPath(string path) {
				// Resolves the root and root+path to full paths and requires the result to lie
				// strictly inside the root. With root "/data/res/", "a/b.tbl" resolves to
				// "/data/res/a/b.tbl" and passes. "../x" resolves to "/data/x" and fails, and an
				// empty path resolves to the root itself and fails the length test. Any exception
				// returns false.
				try {
					string root = Package.rootPath ?? string.Empty;
					string baseDir = Path.GetFullPath(root.Length == 0 ? "." : root);
					// When the root ends with a separator, the base keeps one. A sibling such as
					// "/data/res2/x" then does not match the prefix "/data/res/".
					bool endsWithSeparator = root.Length == 0 || root.EndsWith("/") || root.EndsWith("\\");
					if (endsWithSeparator && !baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())) {
						baseDir += Path.DirectorySeparatorChar;
					}
					string fullPath = Path.GetFullPath(root + path);
					return fullPath.Length > baseDir.Length && fullPath.StartsWith(baseDir, StringComparison.Ordinal);
				} catch (Exception) {
					return false;
				}
			}

			/// <summary>
			/// ダウンロード残量取得.
			/// </summary>
			/// <returns>ロード量</returns>
			private long GetBytesToDownload() {
				// Sums Bytes over the items left in the three sets. Items that were never sized
				// add nothing.
				long bytesToDownload = 0;
				foreach (KeyValuePair<Package, Package> download in downloadTree) {
					bytesToDownload += download.Value.Bytes;
				}
				foreach (KeyValuePair<Pack, Pack> download in downloadPackTree) {
					bytesToDownload += download.Value.Bytes;
				}
				foreach (KeyValuePair<string, TableInfo> download in downloadTableTree) {
					bytesToDownload += download.Value.Bytes;
				}

				return bytesToDownload;
			}
		}

		/// <summary>
		/// 完了しているかどうか.
		/// </summary>
		/// <value><c>true</c> if complete; otherwise, <c>false</c>.</value>
		public bool Complete {
			// The component sets this through LogicObject when the run ends, whether it succeeded
			// or failed; Error tells which.
			get;
			private set;
		}

		/// <summary>
		/// エラー.
		/// </summary>
		/// <value>The error.</value>
		public string Error {
			// Starts as null. On failure it holds a message key such as
			// UIWifiWarningPopup_Description_WriteFailure, or a raw WWW error text.
			get;
			private set;
		}

		/// <summary>
		/// On failure, the bytes still needed: the remaining item sizes plus either the failing
		/// item's size or a 30 MiB margin.
		/// </summary>
		public long bytesToDownload {
			get;
			set;
		}

		GameObject LoadResourceReady.IDownloader.GameObject {
			get {
				// Returns this object's GameObject for the explicit IDownloader member.
				return GameObject;
			}
		}

		public ExternTable() {
			Complete = false;
			Error = null;

			// Once the resource patch has been applied, no component is attached, and the object
			// reports Complete at once with no Error.
			if (NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch) {
				// リソースパッチを当ててたら飛ばす
				Complete = true;
				return;
			}

			NBase.NObject.Static.Instance.PackageContainer.Clear();

			// Stored download info is cleared before the component starts. AsyncRun's BeginCheck
			// and WritePack calls then build it up again.
			Static.Instance.DownloadInfo.Clear();
			// Attaches the Component to the main handler's object. The Component's Start then
			// creates the work sets and begins AsyncRun.
			ALogicObjectComponent<ExternTable>.Combine<Component>(global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.gameObject, this, null);
		}
	}
}
