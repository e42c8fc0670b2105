/*
 * Interns asset paths into per-bundle records. Container.Insert lowercases a path, splits it into
 * a bundle directory and an asset name, creates the bundle record on first use, and returns the
 * existing Asset when that name is already in the bundle. Static holds one process-wide Container
 * created at type initialization.
 */
namespace NBase.NObject.NFlyweight
{
	using System;
	using System.Collections.Generic;

	public class Asset
	{
		public class AssetBundle
		{
			public AssetBundle(string name)
			{
				// Spaces in the bundle name become underscores.
				Name = name.Replace(' ', '_');
				AssetTree = new Dictionary<string, Asset>();
			}

			public string Name
			{
				get;
				private set;
			}

			public uint CRC
			{
				get;
				set;
			}
			public Dictionary<string, Asset> AssetTree
			{
				get;
				private set;
			}
		}

		public class Container
		{
			public Container()
			{
				AssetBundleTree = new Dictionary<string, AssetBundle>();
			}

			public Dictionary<string, AssetBundle> AssetBundleTree
			{
				get;
				private set;
			}

			public Asset Insert(string path, bool individual = false)
			{
				if(true == string.IsNullOrEmpty(path))
				{
					return null;
				}

				Asset asset = new Asset(path, individual);

				string[] blackList = asset.Path.Split("\\/".ToCharArray());
				
				// The last segment after splitting on either slash is the asset name; a path
				// ending in a slash gives an empty name.
				string assetName = blackList[blackList.Length - 1];
				string assetBundlePath;
				if(true == individual)
				{
					// The whole lowercased path becomes the bundle key, giving the asset its own
					// bundle: "a/b" yields key "a/b/" and bundle "a.b.unity3d".
					assetBundlePath = asset.Path + "/";
				}
				else
				{
					// Cut from the original path, so the key keeps the caller's case:
					// "Fx/Static/LoadingPage/Fader" gives name "fader", key
					// "Fx/Static/LoadingPage/" and bundle "Fx.Static.LoadingPage.unity3d".
					assetBundlePath = path.Substring(0, path.Length - assetName.Length);
				}

				asset.Name = assetName;

				AssetBundle assetBundle;
				bool isSucceed = AssetBundleTree.TryGetValue(assetBundlePath, out assetBundle);
				if(false == isSucceed)
				{
					string assetBundleName = string.Format("{0}unity3d", assetBundlePath.Replace('\\', '.').Replace('/', '.'));
					assetBundle = new AssetBundle(assetBundleName);
					AssetBundleTree.Add(assetBundlePath, assetBundle);
				}
				asset.Bundle = assetBundle;

				Asset existAsset;
				isSucceed = assetBundle.AssetTree.TryGetValue(asset.Name, out existAsset);
				if(true == isSucceed)
				{
					// For a duplicate name the new Asset is discarded and callers share the first
					// one.
					return existAsset;
				}

				assetBundle.AssetTree.Add(asset.Name, asset);
				return asset;
			}
		}

		public Asset(string path, bool individual)
		{
			// The individual flag is not stored; only the lowercased path is kept.
			Path = path.ToLower();
		}

		public string Path
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			set;
		}

		public uint CRC
		{
			get;
			set;
		}

		public AssetBundle Bundle
		{
			get;
			set;
		}
	}

	public class Static
	{
		private Static()
		{
			AssetContainer = new Asset.Container();
		}

		private static Static instance = new Static();
		public static Static Instance
		{
			get
			{
				return instance;
			}
		}

		public Asset.Container AssetContainer
		{
			get;
			private set;
		}
	}
}
