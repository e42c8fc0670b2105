/*
 * Loads the damage-font animation list from a Unity resource, parses each element into an
 * Animation and keys it by that animation's Name.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace NDamage.NXml
{
    /// <summary>
    /// Every damage-number animation, by name, from Xml/DamageFont/AnimationList: one Animation
    /// element each under the document's root.
    /// </summary>
    public class AnimationList
    {
        /// <summary>
        /// ReadXml fills this and never clears it, so a second read merges into the first.
        /// </summary>
        private Dictionary<string, Animation> dicAnimation = new Dictionary<string, Animation>();

        public Dictionary<string, Animation> DicAnimation
        {
            get { return this.dicAnimation; }
        }

        public void ReadXml()
        {
            // Resources.Load returns null when the asset is missing, and the next line then
            // throws.
            TextAsset textAsset = Resources.Load<TextAsset>("Xml/DamageFont/AnimationList");

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);

            for (XmlNode node = xmlDoc.DocumentElement.FirstChild; null != node; node = node.NextSibling)
            {
                // Whitespace text and comment nodes between the elements are skipped; only
                // elements become animations.
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                Animation animation = new Animation();
                animation.ReadXml(node);
                // Assignment through the indexer means a repeated Name replaces the earlier
                // animation instead of throwing.
                this.dicAnimation[animation.Name] = animation;
            }
        }
    }
}
