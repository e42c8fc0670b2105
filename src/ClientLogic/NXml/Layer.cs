/*
 * Gives each camera in the Root layer XML a number counting down from 100 in document order. The
 * first camera gets 100, the second 99, and the map is static.
 */
namespace ClientLogic.NXml
{
	using System.Xml;
	using System.Collections.Generic;
	using UnityEngine;


	public class Layer
	{
		public Layer ()
		{
		}

		public static Dictionary<string, int> DicLayer = new Dictionary<string, int>();
	
		static public void ReadXml()
		{
			TextAsset textAsset = Resources.Load("Xml/BuildIn/Layer") as TextAsset;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(textAsset.text);
			
			XmlNode node = xmlDoc.FirstChild;
			if(node.Name.Equals("Root") == false) return;
		
			int layer = 100;
			for(XmlNode node1=node.FirstChild; node1!=null; node1=node1.NextSibling)
			{
				// A repeated Camera name, or a second call, throws because the map is never
				// cleared.
				Layer.DicLayer.Add(node1.Attributes["Camera"].InnerText, layer);
				--layer;
			}
		}
	}
}
