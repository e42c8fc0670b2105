/*
 * Reads four timing values for dropped items from the stuff actor XML resource into fields exposed
 * through read-only properties. Only children of Value elements are examined. Drop and Delay
 * supply Time, and Idle supplies RoutineTime and RoutineHeight. A value absent from the file stays
 * 0, and a later element of the same name overwrites an earlier one.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace ClientLogic
{
	namespace NXml
	{
		public class Stuff
		{
			XmlDocument		xmlDoc;
			float			dropTime;
			float			delayTime;
			float			idleRoutineTime;
			float			idleRoutineHeight;

			public float DropTime
			{
				get { return dropTime; }
			}

			public float DelayTime
			{
				get { return delayTime; }
			}

			public float IdleRoutineTime
			{
				get { return idleRoutineTime; }
			}

			public float IdleRoutineHeight
			{
				get { return idleRoutineHeight; }
			}

			public void ReadXml()
			{
				TextAsset	textAsset = Resources.Load("Xml/Action/Stuff/Stuff") as TextAsset;
				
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
					if ( child.Name.Equals("Value") )
					{
						// Child names other than Drop, Delay and Idle are skipped without error.
						for ( XmlNode valueNode = child.FirstChild; valueNode != null; valueNode = valueNode.NextSibling )
						{
							if ( valueNode.Name.Equals("Drop") )
							{
								// Values are parsed with the invariant culture; a missing Time attribute
								// throws NullReferenceException.
								dropTime = float.Parse(valueNode.Attributes["Time"].InnerText, CultureInfo.InvariantCulture);
							}
							else if ( valueNode.Name.Equals("Delay") )
							{
								// Non-numeric text throws FormatException.
								delayTime = float.Parse(valueNode.Attributes["Time"].InnerText, CultureInfo.InvariantCulture);
							}
							else if ( valueNode.Name.Equals("Idle") )
							{
								idleRoutineTime = float.Parse(valueNode.Attributes["RoutineTime"].InnerText, CultureInfo.InvariantCulture);
								// If RoutineHeight is missing, RoutineTime has already been stored
								// before the exception is thrown.
								idleRoutineHeight = float.Parse(valueNode.Attributes["RoutineHeight"].InnerText, CultureInfo.InvariantCulture);
							}
						}
					}
				}
			}
		}
	}
}
