/*
 * Holds a loaded AssetBundle together with the URL, version and CRC it was fetched under.
 */
using UnityEngine;
namespace NGameObject.NResource
{
	public class AssetBundleRef
	{
		public int version;
		public string url;
		public uint crc;

		public AssetBundleRef(string url, int version, uint crc, AssetBundle assetBundle)
		{
			this.url = url;
			this.version = version;
			this.crc = crc;
			this.AssetBundle = assetBundle;
		}

		public AssetBundle AssetBundle
		{
			get;
			set;
		}
	}
}
