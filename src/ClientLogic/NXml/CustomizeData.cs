/*
 * Reads one customization element into a part type plus two parallel lists. For each child, its
 * NodeName goes into listNodeNames, and its Code goes into listKeyCodes at the same index, or an
 * empty string when Code is absent.
 */
namespace ClientLogic.NXml
{
    using System.Collections.Generic;
    using UnityEngine;
    using System.Xml;

    public class CustomizeData
    {
        public string type;
        public EPartsType parts;

        public List<string> listKeyCodes;
        public List<string> listNodeNames;

        public CustomizeData()
        {
        }

        /// <summary>
        /// Both lists are rebuilt on each call, so earlier results are dropped. Enum.Parse throws
        /// unless Type names an EPartsType member.
        /// </summary>
        public void ReadXml(XmlNode node)
        {
            this.type = node.Attributes["Type"].InnerText;
            this.parts = (EPartsType)System.Enum.Parse(typeof(EPartsType), this.type);

            this.listKeyCodes = new List<string>();
            this.listNodeNames = new List<string>();
            for (XmlNode node1 = node.FirstChild; node1 != null; node1 = node1.NextSibling)
            {
                string code = string.Empty;
                // Each child must have NodeName or this line throws.
                string nodeName = node1.Attributes["NodeName"].InnerText;

                if (node1.Attributes["Code"] != null)
                {
                    code = node1.Attributes["Code"].InnerText;
                }

                this.listKeyCodes.Add(code);
                this.listNodeNames.Add(nodeName);
            }
        }
    }
}
