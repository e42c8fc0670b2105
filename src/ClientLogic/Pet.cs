/*
 * Reads the pet actor XML resource and maps each NewAction element's Name to its Animation in the
 * public dicAnimation table, ignoring other child elements. ReadXml must run before the table is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace ClientLogic
{
	namespace NXml
	{
		public class Pet
		{
			XmlDocument	xmlDoc;
			public	Dictionary<string, string>	dicAnimation = new Dictionary<string, string>();

			public void ReadXml()
			{
				TextAsset	textAsset = Resources.Load("Xml/Action/Pet/Pet") as TextAsset;

				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(textAsset.text);
				
				XmlNode			rot = xmlDoc.FirstChild;
				
				if ( !rot.Name.Equals("Actor") )
				{
					return;
				}
				for ( XmlNode child = rot.FirstChild; child != null; child = child.NextSibling )
				{
					if ( child.Name.Equals("NewAction") )
					{
						string	name = child.Attributes["Name"].InnerText;
						string	anim = child.Attributes["Animation"].InnerText;
						// A repeated name, or a second ReadXml call, throws ArgumentException
						// because the table is never cleared.
						dicAnimation.Add(name, anim);
					}
				}
			}
		}
	}
}
