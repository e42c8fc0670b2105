/*
 * Registry of loaded asset bundles keyed by full URL, meaning the resource base URL plus the
 * bundle name, as the world downloader builds it. Add registers or replaces a bundle,
 * GetAssetBundle looks one up, IsExist tests presence, and Unload frees a bundle's contents.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
namespace NGameObject.NResource
{
	public class AssetBundleRefContainer : IEnumerable<KeyValuePair<string, AssetBundleRef>>, IEnumerable
	{
		private Dictionary<string, AssetBundleRef> DicAssetBundleRef = new Dictionary<string, AssetBundleRef> ();

		#region IEnumerable implementation

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return DicAssetBundleRef.GetEnumerator () as IEnumerator;
		}

		#endregion
		#region IEnumerable implementation

		public IEnumerator<KeyValuePair<string, AssetBundleRef>> GetEnumerator ()
		{
			return DicAssetBundleRef.GetEnumerator () as IEnumerator<KeyValuePair<string, AssetBundleRef>>;
		}

		#endregion
		public void Add(string url, int version, uint crc, AssetBundle assetBundle)
		{
			// Removing first turns Add into a replace: the last registration for a URL wins,
			// instead of Dictionary.Add throwing on a duplicate key.
			if (DicAssetBundleRef.ContainsKey (url))
			{
				DicAssetBundleRef.Remove (url);
			}
			DicAssetBundleRef.Add (url, new AssetBundleRef (url, version, crc, assetBundle));
		}

		public AssetBundle GetAssetBundle(string url)
		{
			// Lookups are refused while the async package state reports Use, so callers in that
			// mode get an exception rather than null.
			if (NBase.NProcess.NPerform.NPackage.AsyncState.Static.Instance.Use)
			{
				throw new Exception ("Not Use Code");
			}
			if (DicAssetBundleRef.ContainsKey (url))
			{
				AssetBundleRef assetBundleRef = DicAssetBundleRef[url];
				return assetBundleRef.AssetBundle;
			}
			return null;
		}

		public bool IsExist(string url)
		{
			return DicAssetBundleRef.ContainsKey (url);
		}

		public void Unload(string url)
		{
			if (DicAssetBundleRef.ContainsKey (url))
			{
				AssetBundleRef assetBundleRef = DicAssetBundleRef[url];
				AssetBundle assetBundle = assetBundleRef.AssetBundle;
				// Passing true also destroys objects already loaded from the bundle. The entry
				// stays, so IsExist still reports true afterwards.
				assetBundle.Unload (true);
			}
		}
	}
}
