using System.Text;
using UnityEngine;

namespace ClientLogic.NDebug.NMemMonitor {
	/// <summary>
	/// Lists the loaded asset bundles, one line each: the bundle's name and how many assets it holds.
	/// </summary>
	public static class ResourceObserver {
		public static string Dump() {
			AssetBundle[] bundles = Resources.FindObjectsOfTypeAll<AssetBundle>();
			StringBuilder builder = new StringBuilder();
			builder.AppendLine(string.Format("AssetBundles {0}", bundles.Length));
			foreach (AssetBundle bundle in bundles)
				builder.AppendLine(string.Format("{0}\t{1}", bundle.name, bundle.GetAllAssetNames().Length));
			return builder.ToString();
		}
	}
}
