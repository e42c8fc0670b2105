// Stands in for the Unity engine: WWW (real file:// and http(s) reads), AssetBundle (opens files: zip archives of text assets, else blank placeholders), Caching, Network.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The constructor starts the request. File URLs are read from disk on a worker task, and other
    /// URLs are fetched, or posted with the given headers, through one shared HttpClient; every
    /// property reads that single task's state. An AssetBundle reopens its zip file on each load
    /// and matches entries by file name without extension.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly Task<byte[]> m_Task;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Fetch(url);
        }

        public WWW(string url, byte[] postData, System.Collections.Generic.Dictionary<string, string> headers)
        {
            this.url = url;
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = new ByteArrayContent(postData ?? new byte[0]);
            foreach (System.Collections.Generic.KeyValuePair<string, string> header in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            m_Task = s_Client.SendAsync(request).ContinueWith(t => t.Result.Content.ReadAsByteArrayAsync()).Unwrap();
        }

        private static Task<byte[]> Fetch(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
            {
                return Task.Run(() => File.ReadAllBytes(uri.LocalPath));
            }
            return s_Client.GetByteArrayAsync(url);
        }

        /// <summary>
        /// The version is ignored and nothing is cached, unlike Unity, which keeps the download in
        /// its cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            return new WWW(url);
        }

        public string url { get; private set; }

        private readonly int m_Frame = Time.frameCount;

        // As the player's, a request is done at the earliest on the frame after the one it was made on.
        public bool isDone { get { return m_Task.IsCompleted && Time.frameCount > m_Frame; } }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>
        /// Only 0 or 1 here, while Unity reports the fraction downloaded.
        /// </summary>
        public float progress { get { return m_Task.IsCompleted ? 1f : 0f; } }

        public string error
        {
            get
            {
                if (!m_Task.IsFaulted)
                {
                    return null;
                }
                Exception e = m_Task.Exception.GetBaseException();
                return e.Message;
            }
        }

        public byte[] bytes
        {
            get { return m_Task.IsCompletedSuccessfully ? m_Task.Result : new byte[0]; }
        }

        public int bytesDownloaded { get { return bytes.Length; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get { return m_Task.IsCompletedSuccessfully ? new AssetBundle(url) : null; }
        }

        public void Dispose()
        {
            if (m_Task.IsCompleted)
            {
                m_Task.Dispose();
            }
        }
    }

    public class AssetBundle : Object
    {
        private readonly string m_Path;

        internal AssetBundle(string path)
        {
            name = Path.GetFileName(path);
            m_Path = path;
        }

        // The bundle's file is a zip archive of its text assets, each named by its file name without
        // extension (an empty file holds none: the art is blank).
        private Object[] Assets()
        {
            List<Object> assets = new List<Object>();
            if (File.Exists(m_Path) && new FileInfo(m_Path).Length > 0)
            {
                using (ZipArchive zip = ZipFile.OpenRead(m_Path))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        using (MemoryStream bytes = new MemoryStream())
                        {
                            entry.Open().CopyTo(bytes);
                            assets.Add(new TextAsset(bytes.ToArray(), Path.GetFileNameWithoutExtension(entry.Name)));
                        }
                    }
                }
            }
            return assets.ToArray();
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(path);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(path));
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public Object LoadAsset(string name, Type type)
        {
            if (!this)
            {
                return null;
            }
            foreach (Object asset in Assets())
            {
                if (string.Equals(asset.name, Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase) && type.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            // A missing asset gives a placeholder here, where Unity's LoadAsset gives null.
            return Resources.Placeholder("AssetBundle/" + this.name + "/" + name, Path.GetFileNameWithoutExtension(name), type);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(LoadAsset(name, type));
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAssetAsync(name, typeof(Object));
        }

        public Object mainAsset
        {
            get { return LoadAsset(Path.GetFileNameWithoutExtension(name), typeof(GameObject)); }
        }

        /// <summary>
        /// Always empty here, while Unity lists the bundle's asset names.
        /// </summary>
        public string[] GetAllAssetNames()
        {
            return new string[0];
        }

        public Object[] LoadAllAssets()
        {
            return Assets();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
        }

        public AssetBundle assetBundle { get; private set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; private set; }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool IsVersionCached(string url, int version)
        {
            return false;
        }
    }

    public struct NetworkPlayer
    {
        public string ipAddress
        {
            get
            {
                foreach (System.Net.IPAddress address in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
                {
                    if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        return address.ToString();
                    }
                }
                return "127.0.0.1";
            }
        }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}
