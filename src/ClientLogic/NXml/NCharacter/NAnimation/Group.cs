/*
 * Fills a frame's named group entry with an offset and rotation read from one Group XML element,
 * and links it to the matching group from the character settings.
 */
using System.Xml;
using System.Globalization;
using ClientLogic.NXml.NCharacter.NAnimation.NData;
using ClientLogic.NXml.NCharacter.NAnimation;
using UnityEngine;

namespace ClientLogic.NXml.NCharacter.NAnimation {
    /// <summary>
    /// Frame 스킨 로딩 데이터 정의 클래스
    /// </summary>
    public class Group : ILoader {
        /// <summary>
        /// 생성자
        /// </summary>
        public Group () {
        }
				
        /// <summary>
        /// Xml 문서의 노드 데이타 정보를 자식 프레임 정보에 저장하기
        /// </summary>
        /// <param name='xmlNode'>
        /// Xml node.
        /// </param>
        public void Execute (XmlNode xmlNode, NData.Frame frame) {
            // An element lacking any of Name, Offset or Rotation is ignored without error.
            if (null == xmlNode.Attributes ["Name"]) {
                return;
            }
            if (null == xmlNode.Attributes ["Offset"]) {
                return;
            }
            if (null == xmlNode.Attributes ["Rotation"]) {
                return;
            }

            NData.Group groupFlyweight = null;
            string groupName = xmlNode.Attributes ["Name"].InnerText;
            // Groups are shared by name within a frame, so a later element with the same name
            // overwrites the earlier values.
            if (!frame.mapGroup.TryGetValue(groupName, out groupFlyweight)) {
                groupFlyweight = new NData.Group ();
                frame.mapGroup.Add (groupName, groupFlyweight);
            }

            groupFlyweight.Name = groupName;
            // The name is looked up in the character settings' group tree, so those settings need
            // to be loaded before this runs.
            groupFlyweight.CharacterGroup = XmlData.CharacterSetting.GroupTree [groupName];

            string[] offset = xmlNode.Attributes ["Offset"].InnerText.Split (new char[] {','});
            // Offset is "x,y" parsed with the invariant culture, so "1.5,-2" gives (1.5, -2) on
            // any locale; parts after the second are ignored.
            groupFlyweight.Offset = new Vector2 (float.Parse (offset [0], CultureInfo.InvariantCulture), float.Parse (offset [1], CultureInfo.InvariantCulture));
            groupFlyweight.Rotation = float.Parse (xmlNode.Attributes ["Rotation"].InnerText, CultureInfo.InvariantCulture);
        }

    }
}
