/*
 * Loads the dummy action XML from Resources and maps each NewAction child's Name to its Animation,
 * ignoring other children. Nothing is read unless the first node is named Actor.
 */
namespace ClientLogic.NXml
{
	using System;
	using System.Xml;
	using System.Collections.Generic;
	using UnityEngine;
	using Swift.Infra;
	
	public class Dummy
	{
		public Dictionary<string, string> dicAnimation = new Dictionary<string, string>();
		private XmlDocument xmlDoc;

		public Dummy ()
		{
		}

		public void ReadXml()
		{
			TextAsset textAsset = Resources.Load("Xml/Action/Dummy/Dummy") as TextAsset;
			this.xmlDoc = new XmlDocument();
			this.xmlDoc.LoadXml(textAsset.text);

			XmlNode node = this.xmlDoc.FirstChild;
			if(false == node.Name.Equals("Actor")) return;		
			
			for(XmlNode node1=node.FirstChild; node1!=null; node1=node1.NextSibling)
			{			
				if(node1.Name.Equals("NewAction"))
				{
					string actionName = node1.Attributes["Name"].InnerText;		
					string animation = node1.Attributes["Animation"].InnerText;
					// Add throws on a repeated action name, including a second ReadXml on the same
					// instance, because the map is never cleared.
					this.dicAnimation.Add(actionName, animation);
				}	
			}
		}		
	}
}
