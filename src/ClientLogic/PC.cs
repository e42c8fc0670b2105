/*
 * Loads the PC actor XML resource into lookup tables: animation names keyed by action name and
 * optional job name, weapon types keyed by type name, skill actions keyed by name, and an ordered
 * list of animation actions. ReadXml must run before any lookup or property is used, and
 * TryGetValue reads the job-animation table that ReadXml fills. AniAction elements look up weapon
 * types already read, so Weapon elements must come before them in the file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace ClientLogic
{
	namespace NXml
	{
		public class PC
		{
			public class	Node
			{
				public string			name;
				public WeaponType		weaponType;
				public string			aniName;
			}

			public class	WeaponType
			{
				public string			Name { get; set; }
			}

			public class	SkillAction
			{
				public string			Name { get; set; }
				public string			ActionName { get; set; }
				public object			Action { get; set; }
			}

			XmlDocument						xmlDoc;
			List<Node>						nodeList = new List<Node>();
			Dictionary<string, WeaponType>	weaponTypeTree = new Dictionary<string, WeaponType>();
			/// <summary>
			/// The outer key is the action name and the inner key is the job name; an element
			/// without JobName is stored under the empty string, which serves as the default for
			/// that action.
			/// </summary>
			Dictionary<string, Dictionary<string, string>> dicJobAnimation = new Dictionary<string, Dictionary<string, string>>();

			Dictionary<string, SkillAction>	skillActionTree = new Dictionary<string, SkillAction>();

			public List<Node> NodeList {
				get { return nodeList;}
			}

			public			Dictionary<string, WeaponType>	WeaponTypeTree {
				get { return weaponTypeTree; }
			}

			public Dictionary<string, SkillAction> SkillActionTree {
				get { return skillActionTree; }
			}

			/// <summary>
			/// Returns false only when the action name is unknown. An unknown job falls back to the
			/// empty-key default and still returns true, with anim null if there is no default. For
			/// example, with "Run" mapped to {"": "run", "Mage": "run_m"}, job "Warrior" yields
			/// "run".
			/// </summary>
			public bool TryGetValue(string typeName, string jobName, out string anim )
			{
				anim = string.Empty;
				Dictionary<string, string>	dicAni = null;
				dicJobAnimation.TryGetValue(typeName, out dicAni);
				if ( dicAni == null )
				{
					return false;
				}
				if ( dicAni.TryGetValue(jobName, out anim) )
				{
					return true;
				}
				else
				{
					dicAni.TryGetValue(string.Empty, out anim);
					return true;
				}
			}

			/// <summary>
			/// The tables are never cleared, so a second call throws ArgumentException on the first
			/// repeated key.
			/// </summary>
			public void ReadXml()
			{
				TextAsset	textAsset = Resources.Load("Xml/Action/PC/PC") as TextAsset;

				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(textAsset.text);

				// Only the document's first node is checked, so a leading declaration or comment
				// fails the test and nothing is read.
				XmlNode			rot = xmlDoc.FirstChild;

				if ( !rot.Name.Equals("Actor") )
				{
					return;
				}
				for ( XmlNode child = rot.FirstChild; child != null; child = child.NextSibling )
				{
					if ( child.Name.Equals("NewAction") )
					{
						// A missing Name or Animation attribute throws NullReferenceException.
						string		typeName = child.Attributes["Name"].InnerText;
						string		anim = child.Attributes["Animation"].InnerText;
						Dictionary<string, string> dicAni = null;
						dicJobAnimation.TryGetValue(typeName, out dicAni);
						if ( dicAni == null )
						{
							dicAni = new Dictionary<string, string>();
							dicJobAnimation.Add(typeName, dicAni);
						}
						string	jobName = string.Empty;
						if ( child.Attributes["JobName"] != null )
						{
							jobName = child.Attributes["JobName"].InnerText;
						}
						// The same action and job pair appearing twice throws ArgumentException.
						dicAni.Add(jobName, anim);
					}
					if ( child.Name.Equals("Weapon") )
					{
						string		type = child.Attributes["Type"].InnerText;
						WeaponType	weaponType = new WeaponType();
						weaponType.Name = type;
						weaponTypeTree.Add(type, weaponType);
					}
					if ( child.Name.Equals("SkillAction") )
					{
						string		skillActionName = child.Attributes["Name"].InnerText;
						string		action = child.Attributes["Action"].InnerText;
						SkillAction	skillAction = new SkillAction();
						skillAction.Name = skillActionName;
						skillAction.ActionName = action;
						// Action is left unset here; only Name and ActionName come from the file.
						skillActionTree.Add(skillActionName, skillAction);
					}
					if ( child.Name.Equals("AniAction") )
					{
						string		name = child.Attributes["Name"].InnerText;
						WeaponType	weaponType = null;
						if ( child.Attributes["WeaponType"] != null )
						{
							string		weaponName= child.Attributes["WeaponType"].InnerText;
							// Throws KeyNotFoundException unless a Weapon element with this Type
							// appeared earlier.
							weaponType = weaponTypeTree[weaponName];
						}
						string		aniName= child.Attributes["Animation"].InnerText;
						// Duplicates are kept in document order, and weaponType stays null when
						// the attribute is absent.
						nodeList.Add(new Node { name = name, weaponType = weaponType, aniName = aniName } );
					}
				}
			}
		}
	}
}
