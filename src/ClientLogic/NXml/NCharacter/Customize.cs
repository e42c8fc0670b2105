/*
 * Reads the character customization XML into two lookup tables: link settings for each part, and
 * default items for each job by part type. ReadXml must run before GetCustomizeData or
 * GetBaseItem; both getters fall back to a value instead of throwing when a key is missing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace ClientLogic.NXml.NCharacter
{
    public class Customize
    {
        private XmlDocument _xmlDoc;
        private Dictionary<EPartsType, CustomizeData> mapCustomizeData = new Dictionary<EPartsType, CustomizeData>();
		
		public class BaseItem
		{
			public BaseItem()
			{
                Type = EPartsType.Cap;
				ItemCode = string.Empty;
			}
			
			/// <summary>
			/// 코디 타입 
			/// </summary>
			public EPartsType Type {get;set;}
			
			/// <summary>
			/// 아이템 코드(ItemCode.xml 참조)
			/// </summary>
			public string ItemCode {get;set;}
			
		}
		
		/// <summary>
		/// Maps a job name to the default item for each part type, filled from BaseItem elements.
		/// </summary>
		private Dictionary<string, Dictionary<EPartsType, BaseItem>> mapBaseJobItem = new Dictionary<string, Dictionary<EPartsType, BaseItem>>();
		
        public void ReadXml()
        {
            TextAsset text = Resources.Load("Xml/Character/Customize") as TextAsset;
            _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(text.text);
			
			XmlNode rootNode = _xmlDoc.FirstChild.FirstChild;
			while(null != rootNode)
			{
				// Comment nodes at the top level are skipped so they are not read as entries.
				if(rootNode.NodeType.Equals(XmlNodeType.Comment))
				{
					rootNode = rootNode.NextSibling;
					continue;
				}
				
				// 링크 파츠 정보
				if(rootNode.Name.Equals("LinkParts"))
				{
					CustomizeData data = new CustomizeData();
					data.ReadXml(rootNode);
					
					// Each LinkParts entry is keyed by its part type; a second entry for the same
					// part makes Dictionary.Add throw.
					mapCustomizeData.Add(data.parts, data);
					
				}
					
				// 기본 코디 정보
				if(rootNode.Name.Equals("BaseItem"))
				{
					XmlNode node = rootNode.FirstChild;
					string job = rootNode.Attributes["Job"].InnerText;
					
					Dictionary<EPartsType, BaseItem> mapBaseItem = new Dictionary<EPartsType, BaseItem>();
					
					for(;null != node;node = node.NextSibling)
					{
						BaseItem item = new BaseItem();
						// Enum.Parse throws if the Type text is not an EPartsType name. A repeated
						// type under one job, or a repeated Job, also throws on Add.
						item.Type		= (EPartsType)Enum.Parse(typeof(EPartsType), node.Attributes["Type"].InnerText);
                        item.ItemCode = node.Attributes["ItemCode"].InnerText;
						
						mapBaseItem.Add(item.Type,item);
					}
					
					mapBaseJobItem.Add(job,mapBaseItem);
				}
				
				rootNode = rootNode.NextSibling;
			}
			
        }
		
        public CustomizeData GetCustomizeData (EPartsType partsType)
        {
            if (!mapCustomizeData.ContainsKey(partsType)) {
                return null;
            }

            return mapCustomizeData[partsType];
        }
		
		
		public BaseItem GetBaseItem (string job,EPartsType type)
		{
			if(!mapBaseJobItem.ContainsKey(job))
			{
				// A missing job or part yields a new default BaseItem with type Cap and an empty
				// ItemCode, never null, so callers test ItemCode rather than null.
				return new BaseItem();
			}
			
			Dictionary<EPartsType, BaseItem> mapBaseItem = mapBaseJobItem[job];
			if(!mapBaseItem.ContainsKey(type))
			{
				return new BaseItem();
			}
			
			return mapBaseItem[type];
		}
    }
}
