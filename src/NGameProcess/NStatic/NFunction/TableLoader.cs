/*
 * Reads text tables out of an asset bundle when resource patching is on. A Folder is opened by
 * name. Open loads every asset in the bundle of that name into a map, keyed by asset name with
 * dots turned into slashes, and Load then looks up text by that key. When patching is off, Open
 * does nothing and Load returns null, which callers can tell apart from the empty string returned
 * for a missing entry.
 */
using Swift.Infra;
using ClientLogic.NXml;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    public class TableLoader
    {
        public class Folder : System.IDisposable
        {
            public Folder(string name)
            {
                this.name = name;
            }

            public void Dispose()
            {
            }

            /// <summary>
            /// Returns false only when patching is on and no bundle with this name is found.
            /// </summary>
            public bool Open()
            {
                if (false == ClientLogic.NXml.Config.ResourcePatchUse)
                {
                    return true;
                }

                this.assetTree = new System.Collections.Generic.Dictionary<string, global::UnityEngine.TextAsset>();

                global::UnityEngine.AssetBundle bundle = NGameObject.NResource.Static.Instance.AssetBundleRefContainer.GetAssetBundle(this.name);
                if (null == bundle)
                {
                    return false;
                }

                global::UnityEngine.Object[] array = bundle.LoadAllAssets();

                for (int index = 0; index < array.Length; ++index)
                {
                        // A duplicate key makes Add throw. The exception is logged and that asset
                        // is skipped, so the first asset with a given key is the one kept.
                        try
                        {
                            // For example, an asset named "table.item" is stored under
                            // "table/item".
                            string key = array[index].name.Replace('.', '/');
                            this.assetTree.Add(key, array[index] as global::UnityEngine.TextAsset);
                        }
                        catch (System.Exception e)
                        {
                            Crittercism.LogHandledException(e);
                        }
                    }

                return true;
            }

            /// <summary>
            /// With patching on, Open must have run first, because the map is created there.
            /// </summary>
            public string Load(string name)
            {
                if (ClientLogic.NXml.Config.ResourcePatchUse)
                {
                    global::UnityEngine.TextAsset asset;
                    if (false == this.assetTree.TryGetValue(name, out asset))
                    {
                        return string.Empty;
                    }

                    return asset.text;
                }

                return null;
            }

            private string name;
            private System.Collections.Generic.Dictionary<string, global::UnityEngine.TextAsset> assetTree;
        }
    }
}
