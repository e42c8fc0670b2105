/*
 * Carries a world load's index, bundle and asset names, completion callback and WorldResourceData
 * through the IContext passed to loaders.
 */
using UnityEngine;
using NGameObject.NResource.NMonoBehaviour.NLoad;

namespace NGameObject.NResource.NWorld
{
    public class Context : NResource.IContext
    {
        public int index;
        public string assetBundleName;
        public string assetName;
        public Common.LoadCompleteContext loadComplete;
        public WorldResourceData worldData;
    }
}
