/*
 * Turns one Node XML element into a node entry on a frame's node list, with its name, animation,
 * enable flag and 2D offset.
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
    public class Node : ILoader {
        /// <summary>
        /// 생성자
        /// </summary>
        public Node () {
        }
		
        /// <summary>
        /// Xml 문서의 노드 데이타 정보를 자식 프레임 정보에 저장하기
        /// </summary>
        /// <param name='xmlNode'>
        /// Xml node.
        /// </param>
        public void Execute (XmlNode xmlNode, NData.Frame frame) {
            // All four attributes are required; if any is absent, the element is dropped without
            // error.
            if (null == xmlNode.Attributes ["Name"]) {
                return;
            }
            if (null == xmlNode.Attributes ["Animation"]) {
                return;
            }
            if (null == xmlNode.Attributes ["Enable"]) {
                return;
            }
            if (null == xmlNode.Attributes["Offset"]) {
                return;
            }

            NData.Node nodeFlyweight = new NData.Node ();
            nodeFlyweight.Name = xmlNode.Attributes ["Name"].InnerText;
            nodeFlyweight.Animation = xmlNode.Attributes ["Animation"].InnerText;
            // bool.Parse accepts true or false in any letter case and throws on other text.
            nodeFlyweight.Enable = bool.Parse (xmlNode.Attributes ["Enable"].InnerText);

            string[] offset = xmlNode.Attributes ["Offset"].InnerText.Split (new char[] {','});
            // Offset uses the same "x,y" invariant-culture format as groups, so "0,0.5" gives (0,
            // 0.5).
            nodeFlyweight.Offset = new Vector2 (float.Parse (offset [0], CultureInfo.InvariantCulture), float.Parse (offset [1], CultureInfo.InvariantCulture));

            // Unlike groups, nodes are not merged by name: each element adds a new entry, in
            // document order.
            frame.listNode.Add (nodeFlyweight);
        }

    }
}
