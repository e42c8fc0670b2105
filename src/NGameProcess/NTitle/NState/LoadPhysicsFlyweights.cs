/*
 * Loads the terrain physics and slope tables after the main tables, then moves to
 * LoadLanguageFlyweights. OnEntry starts an async load of the terrain package when resources are
 * remote, _EXTERN_TABLE_2017_06 is set or table export is on. In an export build without that
 * flag, OnUpdate parses the "FileListPhysics" and "FileListSlope" lists into two queues.
 * ThreadWork drains the physics queue before the slope queue, may export binaries, and imports
 * them, while OnUpdate shows progress until the thread ends.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using NBase.NObject;
using static NBase.NObject.Resource;
using IState = NGameObject.NObject.Title.IState;

namespace NGameProcess.NTitle.NState
{
    /// <summary>
    /// Physics 테이블 다운로드 상태 클래스.
    /// </summary>
    public class LoadPhysicsFlyweights : IState
    {
        /// <summary>
        /// The physics and slope queues are both filled before the thread starts and drained in
        /// that order by ThreadWork.
        /// </summary>
        private System.Collections.Generic.Queue<FlyweigntNode> flyweightNodeList = new System.Collections.Generic.Queue<FlyweigntNode>();
        private System.Collections.Generic.Queue<FlyweigntNode> flyweightSlopeNodeList = new System.Collections.Generic.Queue<FlyweigntNode>();
        private ObjectSet resourceObjectSet = null;
        private System.Threading.Thread flyweightLoadThread = null;

        /// <summary>
        /// The totals are saved before FlyweightList is cleared, because the same list is reused
        /// for the slope file list and then emptied again.
        /// </summary>
        private int flyweightNodeTotalCount = 0;
        private int flyweightSlopeNodeTotalCount = 0;

        public void OnEntry()
        {
            // Tables that are already present skip the package load, and OnUpdate goes straight to
            // LoadLanguageFlyweights.
            if (0 < NPhysics.NTable.Static.FileList.FlyweightList.Count)
                return;

            if (NBase.NObject.Static.Instance.RemoteResource == true || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true || Swift.Infra.NFlyweight.Static.Export == true)
            {
                Package infoPackage;

                // With _EXTERN_TABLE_2017_06 the package is found through PackageContainer as
                // "Data.Terrain.unity3d"; otherwise NPerform.Package finds "Info.Terrain.unity3d".
                if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
                {
                    infoPackage = NBase.NObject.Static.Instance.PackageContainer.Search("Data.Terrain.unity3d");
                }
                else
                {
                    infoPackage = NBase.NProcess.NPerform.Package.Search("Info.Terrain.unity3d");
                }

                resourceObjectSet = NBase.NProcess.NPerform.Resource.AsyncLoadObjectSet(infoPackage, 0U, null, null, 1000);
				// 리소스 등록에 따라 다운간 표시
				UnityEngine.GameObject go = UnityEngine.GameObject.Find( "Download" );
				if( null != go )
				{
					Client.DownloadDisplay display = go.GetComponent<Client.DownloadDisplay>();
					display.Download.Container.SetActive(false);
					display.Loading.Container.SetActive(true);
					string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UITitle_LoadingDesc_Terrain" );
					Client.DownloadDisplay.Info info = display.Loading; info.Initialize(); info.Description.SetText(desc, false);
				}
            }
        }

        public IState OnUpdate()
        {
            // With no thread started and tables already listed, this state has nothing to load.
            if (flyweightLoadThread == null && 0 < NPhysics.NTable.Static.FileList.FlyweightList.Count)
            {
                return Static.Instance.LoadLanguageFlyweights;
            }

            // The state waits for the async asset load only when resources are remote or Export is
            // on.
            if (NBase.NObject.Static.Instance.RemoteResource == true || Swift.Infra.NFlyweight.Static.Export == true)
            {
                if (this.resourceObjectSet.UnityObjects == null)
                    return this;
            }

            if (flyweightLoadThread == null)
            {
                // Text tables are parsed only in a text-table build that exports them; otherwise
                // the queues stay empty and the thread only imports.
                if (Swift.Infra.NFlyweight.Static.Export == true && Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == false)
                {
                    System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>
                        textAssetTable = new System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>();

                    string textFlyweight = string.Empty;
                    string textFlyweightSlope = string.Empty;

                    foreach (UnityEngine.Object obj in resourceObjectSet.UnityObjects)
                    {
                        UnityEngine.TextAsset textAsset = obj as UnityEngine.TextAsset;

                        if (obj.name.Equals("FileListPhysics"))
                        {
                            textFlyweight = textAsset.text;
                        }
                        else if (obj.name.Equals("FileListSlope"))
                        {
                            textFlyweightSlope = textAsset.text;
                        }
                        else
                        {
                            textAssetTable.Add(textAsset.name, textAsset);
                        }
                    }

                    // The physics list fills FlyweightList, and each entry's text is looked up as
                    // "Physics." plus its file name.
                    NPhysics.NTable.Static.FileList.Loader("FileListPhysics", textFlyweight);
                    foreach (NPhysics.NTable.FileList.Flyweight flyweight in NPhysics.NTable.Static.FileList.FlyweightList)
                    {
                        UnityEngine.TextAsset textAsset = null;
                        bool isExist = textAssetTable.TryGetValue("Physics." + flyweight.fileName, out textAsset);

                        // 이름 다른 것 체크
                        if (isExist == false)
                        {
                            UnityEngine.Debug.LogError("NotExist Flyweight : " + flyweight.fileName);
                            continue;
                        }

                        FlyweigntNode newNode;
                        newNode.flyweight = flyweight;
                        newNode.text = textAsset.text;
                        flyweightNodeList.Enqueue(newNode);
                    }

                    flyweightNodeTotalCount = NPhysics.NTable.Static.FileList.FlyweightList.Count;
                    // The list is cleared so the slope loader below starts from an empty list.
                    NPhysics.NTable.Static.FileList.FlyweightList.Clear();

                    // Slope entries are looked up with a "Slope." prefix and go to their own
                    // queue.
                    NPhysics.NTable.Static.FileList.Loader("FileListSlope", textFlyweightSlope);
                    foreach (NPhysics.NTable.FileList.Flyweight flyweight in NPhysics.NTable.Static.FileList.FlyweightList)
                    {
                        UnityEngine.TextAsset textAsset = null;
                        bool isExist = textAssetTable.TryGetValue("Slope." + flyweight.fileName, out textAsset);

                        // 이름 다른 것 체크
                        if (isExist == false)
                        {
                            UnityEngine.Debug.LogError("NotExist Flyweight : " + flyweight.fileName);
                            continue;
                        }

                        FlyweigntNode newNode;
                        newNode.flyweight = flyweight;
                        newNode.text = textAsset.text;
                        flyweightSlopeNodeList.Enqueue(newNode);
                    }

                    flyweightSlopeNodeTotalCount = NPhysics.NTable.Static.FileList.FlyweightList.Count;
                    NPhysics.NTable.Static.FileList.FlyweightList.Clear();
                }

                // The thread runs even when both queues are empty, so a binary-only build still
                // reaches the import.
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
                    // The physics queue is measured first, then the slope queue once physics is
                    // drained. For example, 200 physics tables with 50 queued show 150/200 = 75%,
                    // and later 30 slope tables with 10 queued show 20/30 ≈ 66%. StepOrder 1
                    // replaces both with the FileList counts.
                    int currentCount = flyweightNodeTotalCount - flyweightNodeList.Count;
                    int totalCount = flyweightNodeTotalCount;

                    if (flyweightNodeList.Count == 0)
                    {
                        currentCount = flyweightSlopeNodeTotalCount - flyweightSlopeNodeList.Count;
                        totalCount = flyweightSlopeNodeTotalCount ;
                    }

                    if(NPhysics.NTable.Static.FileList.StepOrder == 1)
                    {
                        totalCount = NPhysics.NTable.Static.FileList.TotalCount;
                        currentCount = NPhysics.NTable.Static.FileList.ProcessCount;
                    }

                    // A zero total skips the display and avoids dividing by zero, as happens when
                    // no text was parsed and StepOrder is not 1.
                    if (totalCount > 0)
                    {
                        float amount = (float)currentCount / (float)totalCount;

                        if (amount < 0)
                            amount = 0;

						Client.DownloadDisplay display = go.GetComponent<Client.DownloadDisplay>();
						if( false == display.Loading.Container.activeSelf )
						{
							display.Loading.Container.SetActive(true);
							display.Download.Container.SetActive(false);
						}

						Client.DownloadDisplay.Info info = display.Loading;
						info.Slider.SetValue(amount);
						info.Status.SetText( (int)(amount * 100) + "%", false );
                    }
                }

                return this;
            }

            // The asset set is unloaded under the same conditions that made OnUpdate wait for it.
            if (NBase.NObject.Static.Instance.RemoteResource == true || Swift.Infra.NFlyweight.Static.Export == true)
            {
                NBase.NProcess.NPerform.Resource.Unload(resourceObjectSet);
                resourceObjectSet = null;
            }

            flyweightLoadThread = null;

            return Static.Instance.LoadLanguageFlyweights;
        }

        private static Exception exception = null;
        private static void ThreadWork()
        {
            LoadPhysicsFlyweights state = Static.Instance.LoadPhysicsFlyweights;
            // Each file name passed to FileLoad or FileLoadSlope is prefixed with "TerrainText/".
            string flyweightTerrainDir = "TerrainText/";

            // A failing table is logged and skipped, so the remaining physics tables and then the
            // slope tables still load.
            while (state.flyweightNodeList.Count > 0)
            {
                FlyweigntNode node = state.flyweightNodeList.Dequeue();
                try
                {
                    bool result = NPhysics.NTable.Static.FileList.FileLoad(node.flyweight.code, flyweightTerrainDir + node.flyweight.fileName, node.text);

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

            while (state.flyweightSlopeNodeList.Count > 0)
            {
                FlyweigntNode node = state.flyweightSlopeNodeList.Dequeue();
                try
                {
                    bool result = NPhysics.NTable.Static.FileList.FileLoadSlope(node.flyweight.code, flyweightTerrainDir + node.flyweight.fileName, node.text);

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

            // Binaries are exported only when Export is on and _EXTERN_TABLE_2017_06 is off, and
            // they are written under the "/info." prefix.
            if (Swift.Infra.NFlyweight.Static.Export == true)
            {
                try
                {
                    if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == false)
                    {
                        NPhysics.NTable.Static.FileList.Export(NBase.NObject.Package.rootPath + "/info.");
                    }
                }
                catch (System.Exception ex)
                {
                    // Returning here skips the import. The exception is stored and logged; this
                    // state's OnUpdate never reads it.
                    exception = ex;
                    Crittercism.LogHandledException(ex);
                    UnityEngine.Debug.LogError("Physics flyweight export failed : " + ex.ToString());
                    return;
                }
            }

            try
            {
                // The import prefix follows the flag: "/data.bin." with _EXTERN_TABLE_2017_06 and
                // "/info." otherwise. A failure is logged, and OnUpdate still moves to the next
                // state.
                if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == true)
                {
                    NPhysics.NTable.Static.FileList.Import(NBase.NObject.Package.rootPath + "/data.bin.");
                }
                else
                {
                    NPhysics.NTable.Static.FileList.Import(NBase.NObject.Package.rootPath + "/info.");
                }
            }
            catch (System.Exception ex)
            {
                exception = ex;
                Crittercism.LogHandledException(ex);
                UnityEngine.Debug.LogError("Physics flyweight import failed : " + ex.ToString());
            }
        }

        /// <summary>
        /// Pairs a physics or slope file-list entry with its text for the worker thread.
        /// </summary>
        private struct FlyweigntNode
        {
            public NPhysics.NTable.FileList.Flyweight flyweight;
            public string text;
        }
    }
}
