using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace NDamage.NXml
{
    /// <summary>
    /// Which animation of the AnimationList a side (PC or monster) shows for each kind of damage
    /// ("Normal", "Critical", ...): one element each under the root, with Tag and Animation.
    /// </summary>
    public class DamagedActor
    {
        private Dictionary<string, Animation> dicAnimation = new Dictionary<string, Animation>();

        public Dictionary<string, Animation> DicAnimation
        {
            get { return this.dicAnimation; }
        }

        /// <summary>
        /// A tag naming an animation the list does not have is logged and left out.
        /// </summary>
        public void ReadXml(string path, Dictionary<string, Animation> animations)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(path);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);

            for (XmlNode node = xmlDoc.DocumentElement.FirstChild; null != node; node = node.NextSibling)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                string tag = node.Attributes["Tag"].InnerText;
                string name = node.Attributes["Animation"].InnerText;

                Animation animation;
                if (animations.TryGetValue(name, out animation))
                {
                    this.dicAnimation[tag] = animation;
                }
                else
                {
                    Debug.LogError("DamagedActor : no animation " + name + " for " + tag + " in " + path);
                }
            }
        }
    }
}
