/*
 * One eagerly created instance owns resource state for the whole process: the asset bundle
 * container that loaders query by URL-prefixed name, and a string-keyed GameObject dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using NGameObject.NResource.NMonoBehaviour.NDownload;

namespace NGameObject.NResource
{
    public class Static
    {
        private static Static instance = new Static();
        public static Static Instance { get { return instance; } }

        private AssetBundleRefContainer assetbundleRefContainer = new AssetBundleRefContainer();
        public AssetBundleRefContainer AssetBundleRefContainer { get { return assetbundleRefContainer; } }

        private Dictionary<string, GameObject> originalResourceTree = new Dictionary<string, GameObject>();
        /// <summary>
        /// The live dictionary is returned, so callers add and remove entries directly.
        /// </summary>
        public Dictionary<string, GameObject> OriginalResourceTree { get { return originalResourceTree; } }
    }
}
