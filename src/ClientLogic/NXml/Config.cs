namespace ClientLogic.NXml
{
	using System;
	using System.Xml;
	using System.Collections.Generic;
	using System.Globalization;
	using UnityEngine;

	/// <summary>
	/// Client settings of this build, read once from the bundled resource Xml/BuildIn/Config the
	/// first time any of them is used. Each setting is an element named after it with a Value
	/// attribute; every ServerURL element adds one nation code and its server address.
	/// </summary>
	public static class Config
	{
		public static string Version = string.Empty;
		public static string Platform = string.Empty;
		public static string DevPlatform = string.Empty;
		public static bool ResourcePatchUse = false;
		public static bool TableExport = false;
		public static DateTime TableVersion = new DateTime(2000, 1, 1, 0, 0, 0);
		public static string OriginalTablePath = string.Empty;
		public static string DefaultLanguage = string.Empty;
		public static string DefaultNationCode = string.Empty;
		public static bool DevelopAway = false;
		public static string TapjoySdkKey = string.Empty;
		public static string TapjoyGcmSender = string.Empty;
		public static string AdjustToken = string.Empty;
		public static string PublicLicenseKey = string.Empty;
		public static Dictionary<string, string> DicServerURL = new Dictionary<string, string>();

		static Config()
		{
			TextAsset textAsset = Resources.Load("Xml/BuildIn/Config") as TextAsset;
			XmlDocument xmlDoc = new XmlDocument();
			// A missing resource throws here, so a build without its settings stops at the first
			// setting read.
			xmlDoc.LoadXml(textAsset.text);

			for (XmlNode node = xmlDoc.DocumentElement.FirstChild; node != null; node = node.NextSibling)
			{
				// Comments are skipped so that their names never match a setting.
				if (node.NodeType != XmlNodeType.Element) continue;

				if (node.Name.Equals("ServerURL"))
				{
					// A repeated nation code throws on Add.
					DicServerURL.Add(node.Attributes["Nation"].InnerText, node.Attributes["URL"].InnerText);
					continue;
				}

				string value = node.Attributes["Value"].InnerText;
				switch (node.Name)
				{
				case "Version":				Version = value;			break;
				case "Platform":			Platform = value;			break;
				case "DevPlatform":			DevPlatform = value;		break;
				case "ResourcePatchUse":	ResourcePatchUse = bool.Parse(value);	break;
				case "TableExport":			TableExport = bool.Parse(value);		break;
				case "TableVersion":		TableVersion = DateTime.Parse(value, CultureInfo.InvariantCulture);	break;
				case "OriginalTablePath":	OriginalTablePath = value;	break;
				case "DefaultLanguage":		DefaultLanguage = value;	break;
				case "DefaultNationCode":	DefaultNationCode = value;	break;
				case "DevelopAway":			DevelopAway = bool.Parse(value);		break;
				case "TapjoySdkKey":		TapjoySdkKey = value;		break;
				case "TapjoyGcmSender":		TapjoyGcmSender = value;	break;
				case "AdjustToken":			AdjustToken = value;		break;
				case "PublicLicenseKey":	PublicLicenseKey = value;	break;
				default:
					Debug.LogError(string.Format("Xml)Config) Unknown setting({0})", node.Name));
					break;
				}
			}
		}
	}
}
