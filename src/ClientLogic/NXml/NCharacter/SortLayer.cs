/*
 * Loads sort layouts from the character SortLayer XML. Each top-level child becomes a Sort keyed
 * by its Sort attribute. Each of that child's children becomes a Node with a layer number and an
 * optional animation and item layer. The Node is stored under the settings node that the character
 * setting finds for its Name. Get and MapSort read the result once ReadXml has run.
 */
using ClientLogic.NXml.NCharacter.NSetting.NData;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
 
namespace ClientLogic.NXml.NCharacter
{
    public class SortLayer : IXmlDataObject
    {
        private XmlDocument xmlDoc = new XmlDocument();
        private Dictionary<string, Sort> mapSort = new Dictionary<string, Sort>();

        public Dictionary<string, Sort> MapSort
        {
            get { return this.mapSort; }
        }

        /// <summary>
        /// A missing key returns a fresh empty Sort that is not stored, so callers never receive
        /// null.
        /// </summary>
        public Sort Get(string key)
        {
            Sort item = null;
            if (false == this.mapSort.TryGetValue(key, out item))
            {
                return new Sort();
            }
            return item;
        }

        public void ReadXml()
        {
            TextAsset textAsset = Resources.Load("Xml/Character/SortLayer") as TextAsset;
            this.xmlDoc.LoadXml(textAsset.text);
            for (XmlNode node = this.xmlDoc.FirstChild.FirstChild; node != null; node = node.NextSibling)
            {
                string sortKey = node.Attributes["Sort"].InnerText;
                // A duplicate key logs, asserts and stops reading, but sorts read before it remain
                // in the map.
                if (this.mapSort.ContainsKey(sortKey))
                {
                    Debug.LogError(string.Format ("Xml)SortLayer) Alreade Exist Sort({0})", sortKey));
                    Swift.Infra.Trace.Assert(false);
                    return;
                }

                Sort sort = new Sort();
                sort.Name = sortKey;

                for (XmlNode node1 = node.FirstChild; node1 != null; node1 = node1.NextSibling)
                {
                    Node child = new Node();
                    child.Name = node1.Attributes["Name"].InnerText;
                    // Layer must be a non-negative integer, or parsing throws.
                    child.Layer = uint.Parse(node1.Attributes["Layer"].InnerText);

                    if (node1.Attributes["Anim"] != null)
                    {
                        child.Animation = node1.Attributes["Anim"].InnerText;
                    }

                    if (node1.Attributes["ItemLayer"] != null)
                    {
                        child.ItemLayer = node1.Attributes["ItemLayer"].InnerText;
                    }

                    child.NodeFlyweight = XmlData.CharacterSetting.SearchNode(child.Name);
                    // A Name the character setting cannot resolve is logged and asserted but left
                    // out, and reading carries on.
                    if (child.NodeFlyweight != null)
                    {
                        // Two children that resolve to the same settings node make Add throw.
                        sort.mapNode.Add(child.NodeFlyweight, child);                        
                    }
                    else
                    {
                        Debug.LogError(string.Format ("Xml)SortLayer) Wrong CharacterSetting Node({0})",child.Name));
                        Swift.Infra.Trace.Assert(false);
                    }
                }

                this.mapSort.Add(sortKey, sort);
            }
        }
    }
}
