/*
 * Loads the monster action XML and maps each NewAction child's Name to its Animation, ignoring
 * other children. Nothing is read unless the first node is named Actor.
 */
namespace ClientLogic.NXml
{
	using System;
	using System.Xml;
	using System.Collections.Generic;
	using UnityEngine;
	using Swift.Infra;
	
	public class Monster
	{
		public Dictionary<string, string> dicAnimation = new Dictionary<string, string>();
		private XmlDocument xmlDoc;
		
		public Monster ()
		{
		}
		
		public void ReadXml()
		{
			TextAsset textAsset = Resources.Load("Xml/Action/Monster/Monster") as TextAsset;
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
					// Add throws on a duplicate action name, and also when ReadXml runs twice on
					// one instance, since the map keeps its entries.
					this.dicAnimation.Add(actionName, animation);
				}	
			}
		}		
	}
}
