/*
 * Loads the game's flyweight tables while the title screen shows progress. OnEntry may turn on
 * table export, reads the XML config and starts an async load of the table package, then switches
 * the "Download" display to loading mode. OnUpdate is called each frame. It parses the loaded text
 * assets, queues one node per listed table and starts ThreadWork on a background thread, showing
 * progress while the thread runs. When the thread ends, OnUpdate unloads the assets and compares
 * the imported table version with the config. ThreadWork passes results back through the static
 * exception field and the TableVersion of Static.Instance.CompleteLoadResource. It then moves to
 * LoadPhysicsFlyweights, or to the WiFi warning popup if the versions do not match.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using NBase.NObject;
using static NBase.NObject.Resource;
using IState = NGameObject.NObject.Title.IState;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using DateTime = System.DateTime;

namespace NGameProcess.NTitle.NState
{
    /// <summary>
    /// 이펙트/사운드/FBX 리소스 로딩 상태 클래스.
    /// </summary>
    public class CompleteLoadResource : IState
    {
        /// <summary>
        /// The main thread fills this queue before the worker starts, and ThreadWork drains it.
        /// While the worker runs, the main thread only reads Count for progress.
        /// </summary>
        private System.Collections.Generic.Queue<FlyweigntNode> flyweightNodeList = new System.Collections.Generic.Queue<FlyweigntNode>();
        /// <summary>
        /// This flag is set only after the final version check fails. The next OnUpdate then shows
        /// the mismatch popup and leaves for LoadResourceWifiPopup.
        /// </summary>
        private bool wrongTableVersion = false;
        /// <summary>
        /// This is assigned only in the remote-resource and _EXTERN_TABLE_2017_06 paths of OnEntry,
        /// and OnUpdate uses and unloads it only in those same cases.
        /// </summary>
        private ObjectSet resourceObjectSet = null;
        /// <summary>
        /// The thread moves OnUpdate through three phases: null means parse and start, alive means
        /// show progress, and finished means clean up. The field is reset to null at the end.
        /// </summary>
        private System.Threading.Thread flyweightLoadThread = null;

        /// <summary>
        /// TableVersion값 사용을 위해 프로퍼티로 NState에 옮김.
        /// </summary>
        public System.DateTime TableVersion { get; private set; }

        public void OnEntry()
        {
            Static.Instance.DownloadInfo.EndWriteDownload();

            // TableVersion is set back to a fixed starting value on each entry, so only a version
            // written by a successful ThreadWork import can pass the check in OnUpdate.
            TableVersion = new System.DateTime( 2000, 1, 1, 0, 0, 0 );

			if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
			{
			}
			else if (true == ClientLogic.NXml.Config.TableExport && false == NBase.NObject.Static.Instance.RemoteResource)
			{
				// Export is turned on only for a local build with TableExport and without
				// _EXTERN_TABLE_2017_06. LoadPhysicsFlyweights reads this flag too.
				Swift.Infra.NFlyweight.Static.Export = true;
			}

            // With the resource patch already complete, nothing is loaded, and the first OnUpdate
            // goes straight to TitleControl.
            if( NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch == true )
            {
                return;
            }

            ClientLogic.NXml.XmlData.ReadXml( );

            // A non-empty FlyweightList means the tables were loaded earlier. OnUpdate then sees
            // no thread and moves on to LoadPhysicsFlyweights.
            if ( 0 < Swift.Infra.NSheet.Static.FileList.FlyweightList.Count )
                return;

			// 타이틀 테이블 로딩 전 폰트 로딩 처리.
			NGameObject.NObject.Static.Instance.Font.Load( );

			// 페이더 초기화.
			NBase.NObject.Static.Instance.Fader.Initialize( );

            // _EXTERN_TABLE_2017_06 loads "data.table.unity3d" and remote resources load
            // "info.table.unity3d". A local build starts no asset load, and resourceObjectSet
            // stays null.
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
            {
                Package dataPackage = NBase.NProcess.NPerform.Package.Search("data.table.unity3d");

                resourceObjectSet = NBase.NProcess.NPerform.Resource.AsyncLoadObjectSet(dataPackage, 0U, null, null, 1000);
				// The "Download" object is optional; the loading text is shown only when it
				// exists.
				UnityEngine.GameObject go = UnityEngine.GameObject.Find( "Download" );
				if( null != go )
				{
					Client.DownloadDisplay display = go.GetComponent<Client.DownloadDisplay>( );
					display.Download.Container.SetActive( false );
					display.Loading.Container.SetActive( true );
					string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UITitle_LoadingDesc_Table" );
					Client.DownloadDisplay.Info info = display.Loading; info.Initialize( ); info.Description.SetText( desc, false );
				}
            }
            else if (NBase.NObject.Static.Instance.RemoteResource == true)
            {
                Package infoPackage = NBase.NProcess.NPerform.Package.Search("info.table.unity3d");

                resourceObjectSet = NBase.NProcess.NPerform.Resource.AsyncLoadObjectSet(infoPackage, 0U, null, null, 1000);

				UnityEngine.GameObject go = UnityEngine.GameObject.Find( "Download" );
				if( null != go )
				{
					Client.DownloadDisplay display = go.GetComponent<Client.DownloadDisplay>( );
					display.Download.Container.SetActive( false );
					display.Loading.Container.SetActive( true );
					string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UITitle_LoadingDesc_Table" );
					Client.DownloadDisplay.Info info = display.Loading; info.Initialize( ); info.Description.SetText( desc, false );
				}
            }
        }

        /// <summary>
        /// The worker thread writes this field and OnUpdate reads it on the main thread. It is
        /// static because ThreadWork is static.
        /// </summary>
        private static Exception exception = null;

        public IState OnUpdate()
        {

            // The exception is logged once with the four debug counters and then cleared. Loading
            // goes on; an import failure still shows up later because TableVersion keeps its
            // starting value.
            if( exception != null )
            {
                UnityEngine.Debug.Log("Serialize1 : " + Swift.Infra.NFlyweight.Static.DebugVariable1.GetSerialize() + " / Deserialize1 : " + Swift.Infra.NFlyweight.Static.DebugVariable1.GetDeserialize() );
                UnityEngine.Debug.Log("Serialize2 : " + Swift.Infra.NFlyweight.Static.DebugVariable2.GetSerialize() + " / Deserialize2 : " + Swift.Infra.NFlyweight.Static.DebugVariable2.GetDeserialize() );
                UnityEngine.Debug.Log("Serialize3 : " + Swift.Infra.NFlyweight.Static.DebugVariable3.GetSerialize() + " / Deserialize3 : " + Swift.Infra.NFlyweight.Static.DebugVariable3.GetDeserialize() );
                UnityEngine.Debug.Log("Serialize4 : " + Swift.Infra.NFlyweight.Static.DebugVariable4.GetSerialize() + " / Deserialize4 : " + Swift.Infra.NFlyweight.Static.DebugVariable4.GetDeserialize() );
                UnityEngine.Debug.LogError( exception );

                Crittercism.LogHandledException(exception);
                exception = null;
            }


            if (this.wrongTableVersion == true)
            {
                NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;

                title.WifiWarningPopup.Result = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.Enabled;

                // For example, the popup text reads "Wrong TableVersion CODE <config version> /
                // TABLE <imported version>".
                string disc = string.Format("Wrong TableVersion CODE {0} / TABLE {1}", ClientLogic.NXml.Config.TableVersion, this.TableVersion);

                title.WifiWarningPopup.Control.Title.Enable();
                title.WifiWarningPopup.Control.MaintenanceTitle.Disable();
                title.WifiWarningPopup.Control.TextDisc.SetText( disc, false );
                title.WifiWarningPopup.Control.Enable(true);                

                return Static.Instance.LoadResourceWifiPopup;
            }

            if ( NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch == true )
            {
                return Static.Instance.TitleControl;
            }

            // This branch is reached only when no thread was started and the list is already
            // filled, which is the case where OnEntry returned early.
            if (flyweightLoadThread == null && 0 < Swift.Infra.NSheet.Static.FileList.FlyweightList.Count)
            {
                return Static.Instance.LoadPhysicsFlyweights;
            }

            if (NBase.NObject.Static.Instance.RemoteResource == true || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
            {
                // UnityObjects stays null until the async load finishes, so the state keeps
                // waiting frame by frame.
                if (this.resourceObjectSet.UnityObjects == null)
                    return this;
            }

            if (flyweightLoadThread == null)
            {
                if (NBase.NObject.Static.Instance.RemoteResource == true || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
                {
                    // The file-list and config assets go to their loaders. Every other text asset
                    // is kept by name so the listed tables can be found. Dictionary.Add throws if
                    // two assets share a name.
                    System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>
                        textAssetTable = new System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>();

                    foreach (UnityEngine.Object obj in resourceObjectSet.UnityObjects)
                    {
                        UnityEngine.TextAsset textAsset = obj as UnityEngine.TextAsset;

                        if (obj.name.Equals("FileList") == true)
                        {
                            Swift.Infra.NSheet.Static.FileList.Loader("FileList", textAsset.text);
                        }
                        else if (obj.name.Equals("FileListClient") == true)
                        {
                            Swift.Infra.NSheet.Static.FileList.Loader("FileListClient", textAsset.text);
                        }
                        else if (obj.name.Equals("StandAction") == true)
                        {
                            Logic.NConfig.StandAction.Loader(textAsset.text);
                        }
                        else if (obj.name.Equals("Logic") == true)
                        {
                            Logic.NConfig.NLogic.Loader(textAsset.text);
                        }
                        else if (obj.name.Equals("Service") == true)
                        {
                            Logic.NConfig.NService.Loader(textAsset.text);
                        }
                        else
                        {
                            textAssetTable.Add(textAsset.name, textAsset);
                        }
                    }

                    foreach (Swift.Infra.NSheet.FileList.Flyweight flyweight in Swift.Infra.NSheet.Static.FileList.FlyweightList)
                    {
                        UnityEngine.TextAsset textAsset = null;
                        // Asset names use dots where the list uses slashes, so "A/B" is looked up
                        // as "A.B".
                        string replaceName = flyweight.fileName.Replace('/', '.');
                        bool isExist = textAssetTable.TryGetValue(replaceName, out textAsset);

                        // 이름 다른 것 체크
                        if (isExist == false)
                        {
                            UnityEngine.Debug.LogError("NotExist Flyweight : " + replaceName);
                            continue;
                        }

                        // Codes that IsBinaryLoader accepts are not queued for text loading.
                        if (Swift.Infra.NSheet.Static.FileList.IsBinaryLoader(flyweight.code) == true)
                            continue;

                        FlyweigntNode newNode;
                        newNode.flyweight = flyweight;
                        newNode.text = textAsset.text;
                        flyweightNodeList.Enqueue(newNode);
                    }
                }
                else if (ClientLogic.NXml.Config.TableExport == true)
                {
                    // A local build reads its text tables from the table path: the file lists, the
                    // logic settings, then each file they list; the thread exports them and reads them back.
                    string root = ClientLogic.NXml.Config.OriginalTablePath + "/";
                    foreach (string fileList in new string[] { "FileList", "FileListClient" })
                    {
                        // A missing file gives null from LoadText, so that file list is skipped
                        // without an error.
                        string text = Common.LoadText(root + fileList + ".csv");
                        if (text != null)
                        {
                            Swift.Infra.NSheet.Static.FileList.Loader(fileList, text);
                        }
                    }
                    string logic = Common.LoadText(root + "Logic.csv");
                    if (logic != null)
                    {
                        Logic.NConfig.NLogic.Loader(logic);
                    }

                    foreach (Swift.Infra.NSheet.FileList.Flyweight flyweight in Swift.Infra.NSheet.Static.FileList.FlyweightList)
                    {
                        FlyweigntNode newNode;
                        newNode.flyweight = flyweight;
                        // A table file missing on disk is logged and left out of the queue.
                        newNode.text = Common.LoadText(root + flyweight.fileName);
                        if (newNode.text == null)
                        {
                            UnityEngine.Debug.LogError("NotExist Flyweight : " + flyweight.fileName);
                            continue;
                        }
                        flyweightNodeList.Enqueue(newNode);
                    }
                }

                // ThreadWork reads the queue through Static.Instance.CompleteLoadResource, so this
                // object must be that instance. The thread is started once per pass and polled on
                // later frames.
                flyweightLoadThread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadWork));
                flyweightLoadThread.Start();

                return this;
            }
            else if (flyweightLoadThread.IsAlive == true)
            {
                // 리소스 등록에 따라 다운간 표시
                UnityEngine.GameObject go = UnityEngine.GameObject.Find("Download");

                if (null != go)
                {
                    // Progress is counted as done = FlyweightList.Count − queued − remaining
                    // imports, out of FlyweightList.Count + ImportCount. For example, 100 tables
                    // with 40 still queued, ImportCount 50 and ImportedCount 10 give
                    // (100−40−40)/150 ≈ 0.13, shown as "13%".
                    int remainImportCount = Swift.Infra.NSheet.Static.FileList.ImportCount - Swift.Infra.NSheet.Static.FileList.ImportedCount;

                    if (Swift.Infra.NSheet.Static.FileList.FlyweightList.Count + Swift.Infra.NSheet.Static.FileList.ImportCount > 0)
                    {
                        int progressCurrentCount = Swift.Infra.NSheet.Static.FileList.FlyweightList.Count - flyweightNodeList.Count - remainImportCount;
                        int progressTextCount = Swift.Infra.NSheet.Static.FileList.FlyweightList.Count + Swift.Infra.NSheet.Static.FileList.ImportCount;

                        float amount = (float)progressCurrentCount / (float)progressTextCount;

                        // Early on the remaining imports can exceed the tables already taken from
                        // the queue, which makes the count negative; it is clamped to 0.
                        if (amount < 0)
                            amount = 0;

                        Client.DownloadDisplay display = go.GetComponent<Client.DownloadDisplay>();

                        if (false == display.Loading.Container.activeSelf)
                        {
                            display.Loading.Container.SetActive(true);
                            display.Download.Container.SetActive(false);
                        }

                        Client.DownloadDisplay.Info info = display.Loading;
                        info.Slider.SetValue(amount);
                        info.Status.SetText((int)(amount * 100) + "%", false);
                    }
                }

                return this;
            }

            // Once the thread has finished, the asset set is unloaded in the same cases that
            // loaded it.
            if (NBase.NObject.Static.Instance.RemoteResource == true || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
            {
                NBase.NProcess.NPerform.Resource.Unload(resourceObjectSet);
                resourceObjectSet = null;
            }

            flyweightLoadThread = null;

            ClientLogic.NDebug.Debugger.CheckTableExportOption();

            // On a mismatch the state stays active with the flag set, so the popup is built on the
            // next OnUpdate rather than here.
            if (ClientLogic.NXml.Config.TableVersion != this.TableVersion)
            {
                this.wrongTableVersion = true;
                return this;
            }

            return Static.Instance.LoadPhysicsFlyweights;
        }

        /// <summary>
        /// Runs off the main thread. It loads every queued text table, links the files, exports
        /// binaries for a local export build, then imports the binaries and stores the imported
        /// version.
        /// </summary>
        private static void ThreadWork()
        {
            Swift.Infra.NSheet.Static.FileList.BeginImport();

            if (ClientLogic.NXml.Config.TableExport)
            {
                ClientLogic.Table.NFlyweight.NItemLayer.ImgData.Static.Instance.BinaryContainer.LoadInfoFull();
            }

            string fileSuffix;

            // The suffix is added to Package.rootPath to form the prefix of the binary table
            // files, for both export and import.
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
            {
                fileSuffix = "data.bin.";
            }
            else
            {
                fileSuffix = "info.";
            }

            CompleteLoadResource state = Static.Instance.CompleteLoadResource;
            while (state.flyweightNodeList.Count > 0)
            {
                FlyweigntNode node = state.flyweightNodeList.Dequeue();
                // A single table that fails or returns false is logged or skipped, and the loop
                // goes on with the rest.
                try
                {
                    bool result = Swift.Infra.NSheet.Static.FileList.FileLoad(node.flyweight.code, node.flyweight.fileName, node.text);

                    if (result == false)
                        continue;
                }
                catch (System.Exception ex)
                {
                    Crittercism.LogHandledException(ex);
                    string desc = string.Empty;
                    desc += "\t<Flyweight Code=\"" + node.flyweight.code + "\" FileName=\"" + node.flyweight.fileName + "\">";
                    desc += " Exception " + ex.ToString() + " </Flyweight>";
                    UnityEngine.Debug.LogError(desc);
                }
            }

            // Linking runs only after every queued table has been loaded.
            Swift.Infra.NSheet.Static.FileList.FileLinkValidate ( ); // 파일 모든 체크해 연결한다

            // These are the same conditions under which OnEntry turns on
            // Swift.Infra.NFlyweight.Static.Export.
            if (ClientLogic.NXml.Config.TableExport == true && NBase.NObject.Static.Instance.RemoteResource == false && Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == false)
            {
                try
                {
                    Swift.Infra.NSheet.Static.FileList.Export(NBase.NObject.Package.rootPath + fileSuffix, ClientLogic.NXml.Config.TableVersion);

                    ClientLogic.Table.NFlyweight.NItemLayer.ImgData.Static.Instance.BinaryContainer.Export(NBase.NObject.Package.rootPath + fileSuffix);

                    ClientLogic.Table.NFlyweight.NItemLayer.ImgDataExtra.Static.Instance.BinaryContainer.Export(NBase.NObject.Package.rootPath + fileSuffix);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError(ex.ToString());
                    Swift.Infra.Trace.Exception(ex);
                    // Returning here skips the import, so TableVersion keeps its starting value
                    // for the version check in OnUpdate.
                    exception = ex;
                    return;
                }
            }

            try
            {
                ClientLogic.Table.NFlyweight.NItemLayer.ImgData.Static.Instance.BinaryContainer.Import(NBase.NObject.Package.rootPath + fileSuffix);
                ClientLogic.Table.NFlyweight.NItemLayer.ImgDataExtra.Static.Instance.BinaryContainer.Import(NBase.NObject.Package.rootPath + fileSuffix);

                DateTime tableVersion = new System.DateTime(2000, 1, 1, 0, 0, 0);

                // Import writes the version it read into tableVersion. It is stored on the state,
                // and OnUpdate reads it after IsAlive turns false.
                bool tableCanUse = Swift.Infra.NSheet.Static.FileList.Import(NBase.NObject.Package.rootPath + fileSuffix, ClientLogic.NXml.Config.TableVersion, out tableVersion);

                Static.Instance.CompleteLoadResource.TableVersion = tableVersion;
            }
            catch (Exception ex)
            {
                exception = ex;
            }        
        }

        /// <summary>
        /// Pairs a file-list entry with its text so the worker needs no asset lookups.
        /// </summary>
        private struct FlyweigntNode
        {
            public Swift.Infra.NSheet.FileList.Flyweight flyweight;
            public string text;
        }
    }
}
