/*
 * Turns each child of a Skin settings element into a skin data record and appends it to the
 * character setting's skin list.
 */
namespace ClientLogic.NXml.NCharacter.NSetting
{
    using System.Xml;
    using UnityEngine;

    public class Skin : ILoader
    {
        public Skin()
        {
        }

        public void Execute(XmlNode xmlNode)
        {
            for (XmlNode node = xmlNode.FirstChild; node != null; node = node.NextSibling)
            {
                // A child missing Name, ItemPath, AssetBundle or Asset ends the whole loop, so
                // neither it nor any later child is added. Records added before it stay in the
                // list.
                if (node.Attributes["Name"] == null)
                {
                    return;
                }

                if (node.Attributes["ItemPath"] == null)
                {
                    return;
                }

                if (node.Attributes["AssetBundle"] == null)
                {
                    return;
                }

                if (node.Attributes["Asset"] == null)
                {
                    return;
                }

                ClientLogic.NXml.NCharacter.NSetting.NData.Skin skin = new ClientLogic.NXml.NCharacter.NSetting.NData.Skin();
                // The Name attribute is stored in the record's Node field.
                skin.Node = node.Attributes["Name"].InnerText;
                skin.ItemPath = node.Attributes["ItemPath"].InnerText;
                skin.AssetBundle = node.Attributes["AssetBundle"].InnerText;
                skin.Asset = node.Attributes["Asset"].InnerText;
                XmlData.CharacterSetting.ListSkinData.Add(skin);
            }
        }
    }
}
