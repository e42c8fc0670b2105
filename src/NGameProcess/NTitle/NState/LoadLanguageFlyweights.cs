/*
 * Loads the chosen language's text sheets and quest files before the title screen moves on.
 * OnEntry picks the language and either starts loading a language bundle asynchronously (remote
 * resources or the extern-table branch) or looks up a local Language/<language>/ package. OnUpdate
 * polls until the bundle's objects arrive. It then pairs each FileList and QuestFileList entry
 * with its text, queues the pairs and starts ThreadWork on a background thread. ThreadWork drains
 * both queues, builds or reads the serialized language container and links quests. Meanwhile
 * OnUpdate drives a progress bar from the queue sizes, then unloads the bundle and goes to
 * TitleControl.
 */
namespace NGameProcess.NTitle.NState
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Threading;
    using NBase = global::NBase;
    using NGameObject = global::NGameObject;
    using NLanguage = Swift.Infra.NLanguage;

    public class LoadLanguageFlyweights : NGameObject.NObject.Title.IState
    {
        /// <summary>
        /// Bundle objects requested by OnEntry on the remote path. UnityObjects stays null until
        /// loading finishes, and OnUpdate unloads the set and sets it to null at the end.
        /// </summary>
        private NBase.NObject.Resource.ObjectSet resourceObjectSet = null;
        /// <summary>
        /// Non-null from the moment the worker starts until OnUpdate sees it has ended. OnUpdate
        /// branches on it to tell setup, waiting and finish apart.
        /// </summary>
        private Thread flyweightLoadThread = null;
        /// <summary>
        /// Queues are filled on the main thread before the worker starts and drained by ThreadWork.
        /// The totals are the sizes of the file lists, which include entries whose text was missing
        /// and never queued, so the bar starts above zero when files are missing.
        /// </summary>
        private Queue<FlyweigntNode> flyweightNodeList = new Queue<FlyweigntNode>();
        private int flyweightNodeTotalCount = 0;
        private Queue<QuestFlyweigntNode> flyweightQuestNodeList = new Queue<QuestFlyweigntNode>();
        private int flyweightQuestNodeTotalCount = 0;


        public LoadLanguageFlyweights()
        {
        }

        public void OnEntry()
        {
            // A non-empty FlyweightList means the sheets were loaded on an earlier pass. Nothing
            // is requested, and OnUpdate's first check leaves at once.
            if (0 < NLanguage.NSheet.Static.FileList.FlyweightList.Count)
            {
                return;
            }

            // The language name comes from PlayerPrefs, or the configured default when it is unset
            // or empty. OnUpdate's local branch makes the same choice again.
            var language = UnityEngine.PlayerPrefs.GetString(@"Language");
            if (string.IsNullOrEmpty(language))
            {
                language = ClientLogic.NXml.Config.DefaultLanguage;
            }

            // These cases load a bundle named "Data.Language_" or "Info.Language_", depending on
            // the extern-table flag, followed by the language and ".unity3d".
            if (NBase.NObject.Static.Instance.RemoteResource || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
            {
                string resourceName;
                if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
                {
                    resourceName = "Data.Language_" + language + ".unity3d";
                }
                else
                {
                    resourceName = "Info.Language_" + language + ".unity3d";
                }
                var flyweightPackage = NBase.NObject.Static.Instance.PackageContainer.Search(resourceName);
                NGameObject.NObject.NStatic.Static.Instance.Language.Package = flyweightPackage;

                // The load is asynchronous; OnUpdate polls resourceObjectSet.UnityObjects until it
                // is non-null.
                resourceObjectSet = NBase.NProcess.NPerform.Resource.AsyncLoadObjectSet(flyweightPackage, 0u, null, null, 1000u);

                // If a Download display exists, its Loading panel replaces the Download panel and
                // is reset with the language loading description.
                var downloadGameObject = UnityEngine.GameObject.Find("Download");
                if (null != downloadGameObject)
                {
                    var download = downloadGameObject.GetComponent<Client.DownloadDisplay>();
                    download.Download.Container.SetActive(false);
                    download.Loading.Container.SetActive(true);

                    var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(@"UITitle_LoadingDesc_Language");
                    var info = download.Loading;
                    info.Initialize();
                    info.Description.SetText(text, false);
                }
            }
            else
            {
                // Local builds only look up and record the Language/<language>/ package. No bundle
                // is loaded, so resourceObjectSet stays null.
                var folder = "Language/" + language + "/";
                var flyweightPackage = NBase.NProcess.NPerform.Package.Search(folder);
                NGameObject.NObject.NStatic.Static.Instance.Language.Package = flyweightPackage;
            }
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            // This is checked first so that an already loaded language skips everything below,
            // including the resourceObjectSet access, which is null when OnEntry returned early.
            if (null == flyweightLoadThread && 0 < NLanguage.NSheet.Static.FileList.FlyweightList.Count)
            {
                return NGameProcess.NTitle.NState.Static.Instance.TitleControl;
            }

            if (NBase.NObject.Static.Instance.RemoteResource || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
            {
                // On the remote path the state waits here until the bundle's objects have arrived.
                if (null == resourceObjectSet.UnityObjects)
                {
                    return this;
                }
            }

            // With no worker yet, the texts are gathered on the main thread, queued, and the
            // worker is started, all within one update.
            if (null == flyweightLoadThread)
            {
                if (NBase.NObject.Static.Instance.RemoteResource || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
                {
                    var textAssetTable = new Dictionary<string, UnityEngine.TextAsset>();
                    var filelistString = string.Empty;
                    var QuestFileListString = string.Empty;
                    var exception = false;
                    // Assets named FileList and QuestFileList carry the two lists, and every other
                    // asset is a sheet text. Sheet texts are keyed with dots turned into slashes
                    // to match list file names, e.g. an asset named A.B is stored under A/B.
                    foreach (var unityObject in resourceObjectSet.UnityObjects)
                    {
                        var textAsset = unityObject as UnityEngine.TextAsset;
                        if (unityObject.name.Equals(@"FileList"))
                        {
                            NLanguage.NSheet.Static.FileList.FlyweightList.Clear();
                            filelistString = textAsset.text;
                        }
                        else if (unityObject.name.Equals(@"QuestFileList"))
                        {
                            QuestFileListString = textAsset.text;
                        }
                        else
                        {
                            // If the asset's name already stands as a key, the flag is set. After
                            // the scan an exception then stops the state before either list is
                            // loaded.
                            if (textAssetTable.ContainsKey(textAsset.name))
                            {
                                exception = true;
                            }
                            else
                            {
                                textAssetTable.Add(textAsset.name.Replace(@".", @"/"), textAsset);
                            }
                        }
                    }

                    if (true == exception)
                    {
                        throw new Exception("Exist ");
                    }

                    // Each FileList entry is matched to its text by fileName; an entry without
                    // text is logged and not queued.
                    NLanguage.NSheet.Static.FileList.Loader(filelistString);
                    foreach (var flyweight in NLanguage.NSheet.Static.FileList.FlyweightList)
                    {
                        var fileName = flyweight.fileName;
                        UnityEngine.TextAsset textAsset = null;
                        var hasKey = textAssetTable.TryGetValue(fileName, out textAsset);
                        if (false == hasKey)
                        {
                            UnityEngine.Debug.LogError(@"NotExist Flyweight : " + fileName);
                        }
                        else
                        {
                            flyweightNodeList.Enqueue(new FlyweigntNode
                            {
                                flyweight = flyweight,
                                text = textAsset.text
                            });
                        }
                    }

                    flyweightNodeTotalCount = NLanguage.NSheet.Static.FileList.FlyweightList.Count;

                    // The quest index tree and the quest file list are cleared before the quest
                    // list is loaded again.
                    ClientLogic.Table.NXml.Quest.Static.Instance.Container.IndexTree.Clear();

                    NLanguage.NSheet.Static.QuestFileList.FlyweightList.Clear();
                    NLanguage.NSheet.Static.QuestFileList.Loader(QuestFileListString);
                    foreach (var flyweight in NLanguage.NSheet.Static.QuestFileList.FlyweightList)
                    {
                        var fileName = flyweight.fileName;
                        UnityEngine.TextAsset textAsset = null;
                        var hasKey = textAssetTable.TryGetValue(fileName, out textAsset);
                        if (false == hasKey)
                        {
                            UnityEngine.Debug.LogError(@"NotExist Flyweight : " + fileName);
                        }
                        else
                        {
                            flyweightQuestNodeList.Enqueue(new QuestFlyweigntNode
                            {
                                flyweight = flyweight,
                                text = textAsset.text
                            });
                        }
                    }
                    flyweightQuestNodeTotalCount = NLanguage.NSheet.Static.QuestFileList.FlyweightList.Count;
                }
                else
                {
                    // A local build lists its quest files in the language folder that
                    // QuestDialog.OpenTalkSet reads their talk from.
                    var language = UnityEngine.PlayerPrefs.GetString(@"Language");
                    if (string.IsNullOrEmpty(language))
                    {
                        language = ClientLogic.NXml.Config.DefaultLanguage;
                    }
                    var folder = "Language/" + language + "/";
                    ClientLogic.Table.NXml.Quest.Static.Instance.Container.IndexTree.Clear();
                    NLanguage.NSheet.Static.QuestFileList.FlyweightList.Clear();
                    var questFileList = UnityEngine.Resources.Load(folder + "QuestFileList", typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
                    if (null != questFileList)
                    {
                        NLanguage.NSheet.Static.QuestFileList.Loader(questFileList.text);
                    }
                    foreach (var flyweight in NLanguage.NSheet.Static.QuestFileList.FlyweightList)
                    {
                        var textAsset = UnityEngine.Resources.Load(folder + flyweight.fileName, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
                        if (null == textAsset)
                        {
                            UnityEngine.Debug.LogError(@"NotExist Flyweight : " + flyweight.fileName);
                            continue;
                        }
                        flyweightQuestNodeList.Enqueue(new QuestFlyweigntNode { flyweight = flyweight, text = textAsset.text });
                    }
                    flyweightQuestNodeTotalCount = NLanguage.NSheet.Static.QuestFileList.FlyweightList.Count;
                }

                // The worker starts only after both queues are filled, and it reads them through
                // the registered instance.
                flyweightLoadThread = new Thread(ThreadWork);
                flyweightLoadThread.Start();

                return this;
            }
            else if (flyweightLoadThread.IsAlive)
            {
                var downloadGameObject = UnityEngine.GameObject.Find("Download");
                if (null != downloadGameObject)
                {
                    // While sheets remain, the bar shows their share; once that queue is empty it
                    // switches to the quest queue, so the bar fills once for sheets and again for
                    // quests. E.g. 40 sheets with 10 left gives 30 / 40 = 0.75, shown as "75%".
                    var loadedCount = flyweightNodeTotalCount - flyweightNodeList.Count;
                    var totalCount = flyweightNodeTotalCount;

                    if (flyweightNodeList.Count == 0)
                    {
                        loadedCount = flyweightQuestNodeTotalCount - flyweightQuestNodeList.Count;
                        totalCount = flyweightQuestNodeTotalCount;
                    }

                    // When the chosen total is zero the display is left as it is and no division
                    // by zero takes place.
                    if (totalCount > 0)
                    {
                        var gauge = (float)loadedCount / (float)totalCount;
                        if (gauge < 0.0f)
                        {
                            gauge = 0.0f;
                        }

                        var display = downloadGameObject.GetComponent<Client.DownloadDisplay>();
                        if (!display.Loading.Container.activeSelf)
                        {
                            display.Loading.Container.SetActive(true);
                            display.Download.Container.SetActive(false);
                        }

                        var info = display.Loading;
                        info.Slider.SetValue(gauge);
                        info.Status.SetText(((int)(gauge * 100.0f)) + "%", false);
                    }
                }
                return this;
            }

            // Once the thread has ended, the bundle is unloaded on the remote path and the thread
            // reference is cleared. A later entry can then leave at the first check while the list
            // stays filled.
            if (NBase.NObject.Static.Instance.RemoteResource || Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
            {
                NBase.NProcess.NPerform.Resource.Unload(resourceObjectSet);
                resourceObjectSet = null;
            }
            flyweightLoadThread = null;

            return NGameProcess.NTitle.NState.Static.Instance.TitleControl;
        }

        /// <summary>
        /// Runs on the worker thread and reaches the queues through the instance registered in
        /// Static, so it serves this state only when that instance is the running one. Failures are
        /// logged per item and do not stop the loops.
        /// </summary>
        private static void ThreadWork()
        {
            var this_ = NGameProcess.NTitle.NState.Static.Instance.LoadLanguageFlyweights;

            // With Export set, each queued sheet is parsed through FileLoad, then the sheet set is
            // loaded and serialized under the package root. Without it no sheet is parsed here,
            // and only the file already at that path is read below.
            if (Swift.Infra.NFlyweight.Static.Export)
            {
                while (0 < this_.flyweightNodeList.Count)
                {
                    var node = this_.flyweightNodeList.Dequeue();

                    try
                    {
                        // A false result or an exception only skips that sheet; exceptions are
                        // also reported to Crittercism.
                        var success = NLanguage.NSheet.Static.FileList.FileLoad(node.flyweight.code, node.flyweight.fileName, node.text);
                        if (false == success)
                        {
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        Crittercism.LogHandledException(e);

                        var message = @"";
                        message += "\t<Flyweight Code=\"" + node.flyweight.code + "\" FileName=\"" + node.flyweight.fileName + "\">";
                        message += " Exception " + e.ToString() + " </Flyweight>";
                        UnityEngine.Debug.LogError(message);
                    }
                }

                try
                {
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.NewContainer.LoadSheet(ClientLogic.NXml.Config.OriginalTablePath);

                    if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
                    {
                        // The file name follows the extern-table flag: data.bin.lan. or info.lan.
                        // under the package root, the same names Deserialize reads below.
                        ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.NewContainer.Serialize(NBase.NObject.Package.rootPath + @"/data.bin.lan.");
                    }
                    else
                    {
                        ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.NewContainer.Serialize(NBase.NObject.Package.rootPath + @"/info.lan.");
                    }
                }
                catch (Exception e)
                {

                    var message = "LoadSheet Fail";
                    message += " Exception " + e.ToString() + " </Flyweight>";
                    UnityEngine.Debug.LogError(message);
                }
            }

            // Deserializing runs in both cases, always with Country.KOR. A failure is logged and
            // the thread goes on to the quests.
            try
            {
                if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
                {
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.NewContainer.Deserialize(NBase.NObject.Package.rootPath + @"/data.bin.lan.", ClientLogic.Table.NFlyweight.NLanguage.Language.Country.KOR);
                }
                else
                {
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.NewContainer.Deserialize(NBase.NObject.Package.rootPath + @"/info.lan.", ClientLogic.Table.NFlyweight.NLanguage.Language.Country.KOR);
                }
            }
            catch (Exception e)
            {
                var message = "Language Deserialize Fail";
                message += " Exception " + e.ToString() + " </Flyweight>";
                UnityEngine.Debug.LogError(message);
            }

            // Each quest file is loaded on its own, with failures logged and skipped. Link runs
            // only after every queued quest has been tried.
            while (0 < this_.flyweightQuestNodeList.Count)
            {
                var node = this_.flyweightQuestNodeList.Dequeue();
                try
                {
                    ClientLogic.Table.NXml.Quest.Loader.Load(node.flyweight.fileName, node.text);
                }
                catch (Exception e)
                {
                    Crittercism.LogHandledException(e);

                    var message = @"";
                    message += "\t<Flyweight FileName=\"" + node.flyweight.fileName + "\">";
                    message += " Exception " + e.ToString() + " </Flyweight>";
                    UnityEngine.Debug.LogError(message);
                }
            }

            ClientLogic.Table.NXml.Quest.Linker.Link();
        }

        /// <summary>
        /// Pairs a list entry with its text, read from the TextAsset on the main thread so that the
        /// worker handles plain strings.
        /// </summary>
        private struct FlyweigntNode
        {
            public NLanguage.NSheet.FileList.Flyweight flyweight;
            public string text;
        }

        private struct QuestFlyweigntNode
        {
            public NLanguage.NSheet.QuestFileList.Flyweight flyweight;
            public string text;
        }
    }
}
