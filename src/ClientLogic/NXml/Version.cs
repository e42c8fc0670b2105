namespace ClientLogic.NXml
{
	using System.Xml;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// The market's version list, read once from the bundled resource Xml/BuildIn/Version: one Data
	/// element per client version the servers accept, one World element per server group, and the
	/// store and resource addresses on the root.
	/// </summary>
	public static class Version
	{
		/// <summary>
		/// Settings of one accepted client version.
		/// </summary>
		public class Data
		{
			public string LoginServerIP;
			public string LoginServerPort;
			public bool antiCache;
			public int MaxLoadPerSec;
			public bool UseImgDataCsv;
			public bool EnableReport;
			public bool TapjoyDebug;
			public bool AdjustProduction;
			public bool ShowVersionInfo;
			public bool DevOption;
			public string Memo;
		}

		/// <summary>
		/// Display settings of one server group; groups are listed by ascending Sort.
		/// </summary>
		public class WorldData
		{
			public int Sort;
		}

		static Dictionary<System.Version, Data> dataTree = new Dictionary<System.Version, Data>();
		static string resourceURL;

		public static System.Version LatestVersion = new System.Version(0, 0);
		public static string DefaultAppURL;
		public static Dictionary<int, WorldData> ServerWorldTree = new Dictionary<int, WorldData>();

		static Version()
		{
			TextAsset textAsset = Resources.Load("Xml/BuildIn/Version") as TextAsset;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(textAsset.text);

			XmlNode root = xmlDoc.DocumentElement;
			DefaultAppURL = root.Attributes["DefaultAppURL"].InnerText;
			resourceURL = root.Attributes["ResourceURL"].InnerText;

			for (XmlNode node = root.FirstChild; node != null; node = node.NextSibling)
			{
				if (node.Name.Equals("Data"))
				{
					System.Version version = new System.Version(node.Attributes["Version"].InnerText);
					Data data = new Data();
					data.LoginServerIP = node.Attributes["LoginServerIP"].InnerText;
					data.LoginServerPort = node.Attributes["LoginServerPort"].InnerText;
					data.antiCache = bool.Parse(node.Attributes["AntiCache"].InnerText);
					data.MaxLoadPerSec = int.Parse(node.Attributes["MaxLoadPerSec"].InnerText);
					data.UseImgDataCsv = bool.Parse(node.Attributes["UseImgDataCsv"].InnerText);
					data.EnableReport = bool.Parse(node.Attributes["EnableReport"].InnerText);
					data.TapjoyDebug = bool.Parse(node.Attributes["TapjoyDebug"].InnerText);
					data.AdjustProduction = bool.Parse(node.Attributes["AdjustProduction"].InnerText);
					data.ShowVersionInfo = bool.Parse(node.Attributes["ShowVersionInfo"].InnerText);
					data.DevOption = bool.Parse(node.Attributes["DevOption"].InnerText);
					data.Memo = node.Attributes["Memo"].InnerText;
					// A version listed twice throws on Add.
					dataTree.Add(version, data);

					// The newest listed version is the one the store offers.
					if (LatestVersion < version)
					{
						LatestVersion = version;
					}
				}
				else if (node.Name.Equals("World"))
				{
					WorldData world = new WorldData();
					world.Sort = int.Parse(node.Attributes["Sort"].InnerText);
					ServerWorldTree.Add(int.Parse(node.Attributes["Index"].InnerText), world);
				}
			}
		}

		/// <summary>
		/// Returns null for a version the list does not know.
		/// </summary>
		public static Data GetData(System.Version version)
		{
			Data data = null;
			dataTree.TryGetValue(version, out data);
			return data;
		}

		public static string GetResourceURL()
		{
			return resourceURL;
		}

		public static string GetLoginServerIP(System.Version version)
		{
			return GetData(version).LoginServerIP;
		}

		public static string GetLoginServerPort(System.Version version)
		{
			return GetData(version).LoginServerPort;
		}
	}
}
