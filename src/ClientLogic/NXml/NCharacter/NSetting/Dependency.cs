/*
 * Builds the character's group hierarchy from XML into the shared CharacterSetting root group, and
 * also records every node name in one flat list.
 */
using System;
using System.Xml;
using ClientLogic.NXml.NCharacter.NSetting.NData;

namespace ClientLogic.NXml.NCharacter.NSetting
{
    public class Dependency : ILoader
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public Dependency()
        { 
        }

        /// <summary>
        /// XmlNode값을 기준으로 값 설정하기
        /// </summary>
        /// <param name="xmlNode"></param>
        public void Execute(XmlNode xmlNode)
        {
            ClientLogic.NXml.NCharacter.NSetting.NData.Group group = XmlData.CharacterSetting.RootGroup;
            // The first child of the given element is the root group. It fills the existing
            // RootGroup object in place, so its lists are appended to, not replaced.
            this.ExecuteHierarchyGroup(xmlNode.FirstChild, group);
        }

        /// <summary>
        /// 계층형 그룹 설정
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="group"></param>
        private void ExecuteHierarchyGroup(XmlNode xmlNode, ClientLogic.NXml.NCharacter.NSetting.NData.Group group)
        {
            group.Name = xmlNode.Attributes["Name"].InnerText;
            // Works depth-first. For a Body group holding node Head and group Arm with node Hand,
            // Body gets node Head and child Arm with node Hand, and ListNodes becomes Head, Hand.
            for (XmlNode child = xmlNode.FirstChild; null != child; child = child.NextSibling)
            {
                // 그룹 정보일 경우
                if (child.Name.Equals("Group"))
                {
                    ClientLogic.NXml.NCharacter.NSetting.NData.Group childGroup = new ClientLogic.NXml.NCharacter.NSetting.NData.Group();
                    // A child group is fully built before it is added, and child elements other
                    // than Group or Node are ignored.
                    this.ExecuteHierarchyGroup(child, childGroup);
                    group.listChildGroup.Add(childGroup);
                }
                // 노드 정보일 경우
                else if (child.Name.Equals("Node"))
                {
                    string nodeName = child.Attributes["Name"].InnerText;
                    group.listNode.Add(nodeName);
                    XmlData.CharacterSetting.ListNodes.Add(nodeName);
                }
            }
        }
    }
}
