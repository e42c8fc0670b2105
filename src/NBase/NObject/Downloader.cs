#define DEBUG_ANTI_CACHE
using System;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Swift;
using Swift.Infra;
using UnityEngine;
using ClientLogic.NXml;

namespace NBase.NObject
{
    /// <summary>
    /// AssetBundleダウンロードアクセスクラス
    /// </summary>
    public class Downloader
    {
        /// <summary>
        /// ダウンロードファイル種別
        /// </summary>
        public static Dictionary<String, int> AnticachFiles = new Dictionary<String, int>();
        /// <summary>
        /// AssetBundle Versionファイル取得
        /// </summary>
        /// <param name="download"></param>
        /// <param name="version"></param>
        /// <param name="crc"></param>
        public delegate void GetAssetBundleInfo(IDownload download, out Int32 version, out UInt32 crc);
        /// <summary>
        /// ダウンロード完了イベント
        /// </summary>
        /// <param name="download"></param>
        /// <param name="www"></param>
        /// <param name="cancel"></param>
        public delegate void OnDownload(IDownload download, IWWW www, bool cancel);

        #region class

        /// <summary>
        /// ソート
        /// </summary>
        public class Sort
        {
            #region class

            /// <summary>
            /// コンテナ
            /// </summary>
            public class Container
            {
                #region property
                /// <summary>
                /// Default
                /// </summary>
                public Sort Default { get; private set; }
                #endregion

                #region var
                private Dictionary<string, Sort> tree = new Dictionary<string,Sort>();
                #endregion

                #region method
                /// <summary>
                /// コンストラクタ
                /// </summary>
                public Container()
                {
                    Default = Insert("Default");
                }
                /// <summary>
                /// 挿入
                /// </summary>
                /// <param name="name"></param>
                /// <returns></returns>
                public Sort Insert(string name)
                {
                    Sort sort = new Sort(name);
                    tree.Add(sort.Name, sort);
                    return sort;
                }
                /// <summary>
                /// 検索
                /// </summary>
                /// <param name="name"></param>
                /// <returns></returns>
                public Sort Search(string name)
                {
                    // NOTE: 無い場合はtrowを投げたいので、try-catchせずに直接取得する
                    return tree[name];
                }
                #endregion
            }

            #endregion

            #region property
            public String Name { get; private set; }
            #endregion

            #region method
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="name"></param>
            public Sort(String name)
            {
                this.Name = name;
            }
            #endregion
        }

        #endregion
        #region interface

        public interface IDownload
        {
            Sort Sort { get; }
            String URL { get; }
            Int64 Bytes { get; set; }
            /// コールバック
            GetAssetBundleInfo EventGetAssetBundleInfo { get; }
            OnDownload EventOnDownload { get; }
        }

        #endregion
        #region interface

        public interface IWWW : IDisposable
        {
            float Progress { get; }
            String Error { get; }
            Int64 BytesDownloaded { get; }
            Byte[] Bytes { get; }
            String Text { get; }
            IEnumerator Wait();
        }

        #endregion

        #region property

        /// <summary>
        /// カレントWWW取得
        /// </summary>
        public IWWW CurrentWWW
        {
            get
            {
                if (null == worlker)
                {
                    return null;
                }
                return worlker.CurrentWWW;
            }
        }

        #endregion

        #region class

        public class Queue
        {
            public Queue()
            {
                PendingCount = 0;
                Cancel = false;
            }
            public int Count
            {
                get{
                    return queue.Count;
                }
            }
            public int PendingCount { get; set; }
            public bool Cancel { get; set; }
            public List<IDownload> CancelList
            {
                get
                {
                    if (cancelList == null)
                    {
                        cancelList = new List<IDownload>();
                    }
                    return cancelList;
                }
            }
            public void Enqueue(IDownload download)
            {
                queue.Enqueue(download);
            }
            public IDownload Dequeue()
            {
                return queue.Dequeue();
            }
            private Queue<IDownload> queue = new Queue<IDownload>();
            private List<IDownload> cancelList = null;
        }

        #endregion

        #region worker class

        private class Worker : MonoBehaviour
        {
            private class WWWProxy : IDisposable, IWWW
            {
                public WWWProxy(WWW www)
                {
                    this.www = www;
                }

                public void Dispose()
                {
                    www.Dispose();
                }
                public float Progress
                {
                    get
                    {
                        if (null == www)
                        {
                            return 100f;
                        }
                        return www.progress;
                    }
                }
                public IEnumerator Wait()
                {
                    if (null == www)
                    {
                        yield break;
                    }
                    yield return www;
                }
                public String Error
                {
                    get
                    {
                        return www.error;
                    }
                }
                public Int64 BytesDownloaded
                {
                    get
                    {
                        return www.bytesDownloaded;
                    }
                }
                public Byte[] Bytes
                {
                    get
                    {
                        return www.bytes;
                    }
                }
                public String Text
                {
                    get
                    {
                        return www.text;
                    }
                }
                private WWW www;
            }
            private class WWWNet : IDisposable, IWWW
            {
                public WebClient webClient;
                /// <summary>
                /// バイナリデータ
                /// </summary>
                private byte[] bytes = null;
                /// <summary>
                /// 進捗率
                /// </summary>
                private float progress = 0;
                /// <summary>
                /// エラー
                /// </summary>
                private Exception exception = null;
                /// <summary>
                /// 終了
                /// </summary>
                private bool finished = false;
                /// <summary>
                /// ダウンロード済みデータ量
                /// </summary>
                private Int64 downloaded = 0;
                /// <summary>
                /// コンストラクタ
                /// </summary>
                /// <param name="url">リソースURL</param>
                /// <param name="queryKey">クエリKEY</param>
                /// <param name="queryValue">クエリVALUE</param>
                public WWWNet(String url, String queryKey = null, String queryValue = null)
                {
                    finished = false;
                    webClient = new WebClient();

                    Uri uri = new Uri(url);
                    webClient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(OnDownloadDataCompleted);
                    webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
                    webClient.DownloadDataAsync(uri);
                }
                /// <summary>
                /// 進捗率
                /// </summary>
                public float Progress
                {
                    get
                    {
                        return progress;
                    }
                }

                /// <summary>
                /// バイナリデータ
                /// </summary>
                public byte[] Bytes
                {
                    get
                    {
                        return bytes;
                    }
                }

                /// <summary>
                /// AssetBundle
                /// </summary>
                public AssetBundle AssetBundle
                {
                    get
                    {
                        return null;
                    }
                }

                /// <summary>
                /// テキスト
                /// </summary>
                public String Text
                {
                    get
                    {
                        if (null == bytes)
                        {
                            return String.Empty;
                        }
                        return Encoding.UTF8.GetString(bytes);
                    }
                }
                /// <summary>
                /// ダウンロード済みのデータ量
                /// </summary>
                public Int64 BytesDownloaded
                {
                    get
                    {
                        if (null == bytes)
                        {
                            return 0;
                        }
                        return bytes.Length;
                    }
                }
                public void Dispose()
                {
                    webClient.Dispose();
                }
                public String Error
                {
                    get
                    {
                        if (null == exception)
                        {
                            return null;
                        }
                        return exception.Message;
                    }
                }
                public IEnumerator Wait()
                {
                    while (false == finished)
                    {
                        yield return null;
                    }
                }
                private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
                {   // ダウンロード進捗変更
                    downloaded = e.BytesReceived;
                    progress = (float)downloaded / (float)e.TotalBytesToReceive;
                }
                private void OnDownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
                {   // ダウンロード完了
                    progress = 1.0f;
                    exception = e.Error;
                    bytes = e.Result;
                    finished = true;

                    if (null != exception)
                    {
                        Debug.LogError(exception.ToString());
                    }
                }

            }
            private class WWWDummy : IDisposable, IWWW
            {
                private String text;
                public WWWDummy(string text)
                {
                    this.text = text;
                }
                public void Dispose()
                {
                }
                public IEnumerator Wait()
                {
                    yield break;
                }
                public float Progress
                {
                    get
                    {
                        return 100f;
                    }
                }
                public String Error
                {
                    get
                    {
                        return null;
                    }
                }
                public Int64 BytesDownloaded
                {
                    get
                    {
                        return 0;
                    }
                }
                public Byte[] Bytes
                {
                    get
                    {
                        return null;
                    }
                }
                public String Text
                {
                    get
                    {
                        return text;
                    }
                }
            }

            private const int maxConcurentCount = 1;

            private int concurentCount = 0;

            private Dictionary<Sort, Queue> cancelQueueTree = new Dictionary<Sort, Queue>();

            private List<Sort> tmpList = new List<Sort>();

            private Queue<IDownload> downloadWaitQueue = new Queue<IDownload>();

            /// <summary>
            /// カレントWWW取得
            /// </summary>
            public IWWW CurrentWWW { get; private set; }

            /// <summary>
            /// カウント取得
            /// NOTE: 同期用
            /// </summary>
            public int Count
            {
                get
                {
                    return concurentCount;
                }
            }

            public Dictionary<Sort, Queue> CancelQueueTree
            {
                get
                {
                    return cancelQueueTree;
                }
            }
            /// <summary>
            /// ダウンロード追加
            /// </summary>
            public void AddDownload(IDownload download)
            {
                if (cancelQueueTree.ContainsKey(download.Sort))
                {
                    downloadWaitQueue.Enqueue(download);
                    return;
                }
                addDownload(download);
            }

            /// <summary>
            /// 実行
            /// </summary>
            public void Run()
            {
                foreach(KeyValuePair<Sort, Queue> sortPair in Static.Instance.Downloader.queueTree)
                {
                    if (maxConcurentCount <= concurentCount)
                    {
                        break;
                    }
                    Queue queue = sortPair.Value;
                    for (int i = 0; i < queue.Count; ++i)
                    {
                        ++concurentCount;
                        StartCoroutine(AsyncRun(sortPair.Key, sortPair.Value));
                    }
                }
            }
            /// <summary>
            /// ダウンロード追加
            /// </summary>
            /// <param name="download"></param>
            private void addDownload(IDownload download)
            {
                Sort sort = download.Sort;

                Queue queue = null;
                bool isExist = Static.Instance.Downloader.queueTree.TryGetValue(sort, out queue);
                if (false == isExist)
                {
                    queue = new Queue();
                    Static.Instance.Downloader.queueTree.Add(sort, queue);
                }
                queue.Enqueue(download);
            }


            /// <summary>
            /// WWW生成
            /// NOTE: リソースを削って生成しているので、取得に失敗してしまいます
            /// </summary>
            /// <param name="download">ダウンロードオブジェクト</param>
            /// <returns>WWWオブジェクト</returns>
            private IWWW createWWW(IDownload download)
            {
                if (null == antiCache)
                {
                    // アンチキャッシュの設定を取得
                    ClientLogic.NXml.Version.Data versionData = ClientLogic.NXml.Version.GetData(new System.Version(Config.Version));
                    antiCache = versionData.antiCache;
                }

                // リモートリソース (AssetBundleのURL)
                if (Static.Instance.RemoteResource ||
                    Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
                {
                    string query = null;
                    string queryValue = null;
        
                    // アンチキャッシュ機能ON＆＆ファイルのURLが"file:///" という形で始まってない場合。
                    //　file://という形は、エディタで未登録のバンドルをローカルのパスからとってくるため
                    if (antiCache.Value && false == (download.URL.Substring(0, 4) == "file"))
                    {
                        // アンチキャッシュ対象のファイルを判定する
                        foreach(KeyValuePair<string, int> kvp in AnticachFiles)
                        {
                            if (download.URL.Contains(kvp.Key))
                            {
                                query = "anticache";
                                queryValue = (DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond).ToString();
                                break;
                            }
                        }
                    }

                    Int32 currentVersion;
                    UInt32 currentCrc;

                    GetAssetBundleInfo func = download.EventGetAssetBundleInfo;
                    if (func != null)
                    {
                        func(download, out currentVersion, out currentCrc);
#if DEBUG_ANTI_CACHE
                        if (query != null)
                        {
                            return new WWWProxy(new WWW(String.Format("{0}?{1}={2}", download.URL, query, queryValue)));
                        }
                        else
                        {
#endif
                            return new WWWProxy(new WWW(download.URL));
#if DEBUG_ANTI_CACHE
                        }
#endif
                    }
                    else
                    {
#if DEBUG_ANTI_CACHE
                        if (query != null)
                        {
                            return new WWWProxy(new WWW(String.Format("{0}?{1}={2}", download.URL, query, queryValue)));
                        }
                        else
                        {
#endif
                            return new WWWProxy(new WWW(download.URL));
#if DEBUG_ANTI_CACHE
                        }
#endif
                    }
                }
                else
                {
                    GetAssetBundleInfo func = download.EventGetAssetBundleInfo;
                    if (func != null)
                    {
                        return new WWWDummy(null);
                    }
                    else
                    {
                        // クライアント同梱リソース
                        string[] buf = download.URL.Split('/');
                        String name = buf[buf.Length - 1].Replace(".unity3d", "text/");
                        
                        // 生テキストデータリソースから取得
                        TextAsset p = Resources.Load(name, typeof(TextAsset)) as TextAsset;

                        return new WWWProxy(new WWW(download.URL));
                    }
                }
            }

            /// <summary>
            /// 更新
            /// </summary>
            private void Update()
            {
                Trace.Assert(0 == tmpList.Count);

                foreach (KeyValuePair<Sort, Queue> queuePair in cancelQueueTree)
                {
                    if (0 < queuePair.Value.PendingCount)
                    {
                        continue;
                    }

                    while (0 < queuePair.Value.Count)
                    {
                        IDownload download = queuePair.Value.Dequeue();
                        queuePair.Value.CancelList.Add(download);
                    }
                    tmpList.Add(queuePair.Key);
                }

                foreach (Sort sort in tmpList)
                {
                    cancelQueueTree.Remove(sort);
                }
                tmpList.Clear();

                if (0 < downloadWaitQueue.Count)
                {
                    while (0 < downloadWaitQueue.Count)
                    {
                        IDownload download = downloadWaitQueue.Dequeue();
                        addDownload(download);
                    }
                    Run();
                }
            }

            /// <summary>
            /// 実行
            /// </summary>
            /// <param name="sort"></param>
            /// <param name="queue"></param>
            /// <returns></returns>
            private IEnumerator AsyncRun(Sort sort, Queue queue)
            {
                while (false == Caching.ready)
                {
                    yield return null;
                }

                while (null != queue)
                {
                    while (0 < queue.Count && false == queue.Cancel)
                    {
                        queue.PendingCount++;

                        IDownload download = queue.Dequeue();
                        using (IWWW www = createWWW(download))
                        {
                            if (null == CurrentWWW)
                            {
                                CurrentWWW = www;
                            }

                            yield return www.Wait();
                            download.EventOnDownload(download, www, queue.Cancel);

                            queue.PendingCount--;
                            if (www == CurrentWWW)
                            {
                                CurrentWWW = null;
                            }
                  
                        }
                    }

                    if (0 == queue.PendingCount && false == queue.Cancel)
                    {
                        Static.Instance.Downloader.queueTree.Remove(sort);
                    }
                    queue = null;

                    // 処理中の別キューチェック
                    foreach (KeyValuePair<Sort, Queue> queuePair in Static.Instance.Downloader.queueTree)
                    {
                        if (0 == queuePair.Value.Count)
                        {
                            continue;
                        }

                        sort = queuePair.Key;
                        queue = queuePair.Value;
                        break;
                    }
                }

                --concurentCount;
            }
            /// <summary>
            /// アンチキャッシュ
            /// </summary>
            private bool? antiCache;
        }

        #endregion

        #region var

        /// <summary>
        /// ダウンロードキュー
        /// NOTE: Sortごとに保存する
        /// </summary>
        private Dictionary<Sort, Queue> queueTree = new Dictionary<Sort, Queue>();
        /// <summary>
        /// ワーカー
        /// </summary>
        private Worker worlker;

        #endregion

        #region method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Downloader()
        {
        }
        /// <summary>
        /// ダウンロードがあるかどうか
        /// </summary>
        /// <param name="sort"></param>
        /// <returns></returns>
        public bool Exist(Sort sort)
        {
            bool isExist = queueTree.ContainsKey(sort);
            if (true == isExist)
            {
                return true;
            }
            if (null == worlker)
            {
                return false;
            }
            return worlker.CancelQueueTree.ContainsKey(sort);
        }
        /// <summary>
        /// ダウンロードキャンセル
        /// </summary>
        /// <param name="sort"></param>
        /// <returns></returns>
        public bool CancelDownload(Sort sort)
        {
            Queue queue;
            bool isExist = queueTree.TryGetValue(sort, out queue);
            if (false == isExist)
            {
                return false;
            }
            queue.Cancel = true;
            queueTree.Remove(sort);
            worlker.CancelQueueTree.Add(sort, queue);
            return true;
        }

        /// <summary>
        /// ダウンロード追加
        /// </summary>
        /// <param name="download">ダウンロードオブジェクト</param>
        public void AddDownload(IDownload download)
        {
            // GameObjectにワーカーをアタッチして実行
            if (null == worlker)
            {
                worlker = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<Worker>();
           }

            worlker.AddDownload(download);
            worlker.Run();
        }
        #endregion
    }
}
