using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads each icon texture once through the resource packages and hands it to every icon that
/// asked for its path, now or when it arrives. A path is forgotten when the last icon lets it go.
/// </summary>
public class AsyncIconTextureFactory
{
    /// <summary>
    /// An icon that asks for the texture at TexturePath and takes it in onTextureLoaded.
    /// </summary>
    public abstract class IAsyncTexture : UIBase.NComponent.IComponent
    {
        public abstract string TexturePath { get; }

        public abstract void onTextureLoaded(Texture2D texture);
    }

    private class Entry
    {
        public Texture2D Texture;
        public List<IAsyncTexture> Icons = new List<IAsyncTexture>();
    }

    private static readonly AsyncIconTextureFactory instance = new AsyncIconTextureFactory();

    public static AsyncIconTextureFactory Instance
    {
        get { return instance; }
    }

    private Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

    public void Load(IAsyncTexture icon)
    {
        string path = icon.TexturePath;
        Entry entry;
        if (false == entries.TryGetValue(path, out entry))
        {
            entry = new Entry();
            entries.Add(path, entry);

            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);
            NBase.NProcess.NPerform.Resource.AsyncLoadTexture(asset, path, OnLoadSuccess);
        }

        entry.Icons.Add(icon);
        if (null != entry.Texture)
        {
            icon.onTextureLoaded(entry.Texture);
        }
    }

    public void Unload(IAsyncTexture icon)
    {
        string path = icon.TexturePath;
        Entry entry;
        if (false == entries.TryGetValue(path, out entry))
        {
            return;
        }

        entry.Icons.Remove(icon);
        if (0 == entry.Icons.Count)
        {
            entries.Remove(path);
        }
    }

    /// <summary>
    /// A texture that arrives after every icon let its path go is dropped.
    /// </summary>
    private void OnLoadSuccess(NBase.NObject.Resource.Texture resource)
    {
        Entry entry;
        if (false == entries.TryGetValue((string)resource.Pair, out entry))
        {
            return;
        }

        entry.Texture = resource.Value;
        foreach (IAsyncTexture icon in entry.Icons.ToArray())
        {
            icon.onTextureLoaded(entry.Texture);
        }
    }
}
