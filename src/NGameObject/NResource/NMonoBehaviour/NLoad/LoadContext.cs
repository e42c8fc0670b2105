/*
 * Value-type description of one queued load: what to load (a bundle, an asset or a resource path),
 * how and at what priority, the callback and context, and the server-tick window used for expiry.
 */
using UnityEngine;
using NGameObject.NResource;
namespace NGameObject.NResource.NMonoBehaviour.NLoad
{
	public struct LoadContext
	{
		public int index;
		public string assetbundleName;
		public string assetName;
		public string resourcePath;
		public IContext context;
		public LoadProcessType loadType;
		public LoadAssetType loadAssetType;
		public LoadPriority loadPriority;
		public int newLoadPriority;
		public Common.LoadComplete loadComplete;
		public ulong startTick;
		public ulong expiredTick;
		public bool useExpiredCheck;
		/// <summary>
		/// Defaults to a Resources load of a GameObject at UI priority and priority Other, with the
		/// expiry check on and the start tick taken from the current server tick.
		/// </summary>
		public LoadContext(ulong expiredTick)
		{
			index = 0;
			assetbundleName = null;
			assetName = null;
			resourcePath = null;
			context = null;
			loadType = LoadProcessType.RESOURCES_LOAD;
			loadPriority = LoadPriority.UI;
			loadComplete = null;
			startTick = Logic.Static.Entity.ServerTick;
			this.expiredTick = expiredTick;
			useExpiredCheck = true;
			newLoadPriority = NewLoadPriority.Other;
			loadAssetType = LoadAssetType.GameObject;
		}

		public void Clear()
		{
			// Resets only the request and callback fields, to empty strings rather than null;
			// index, ticks and priorities keep their values.
			assetbundleName = string.Empty;
			assetName = string.Empty;
			resourcePath = string.Empty;
			context = null;
			loadComplete = null;
		}
	}
}
