/*
 * Copies the Name attribute of an animation XML node into the frame's LinkAction. A node without
 * Name leaves the frame unchanged.
 */
using System.Xml;
using ClientLogic.NXml.NCharacter.NAnimation.NData;

namespace ClientLogic.NXml.NCharacter.NAnimation {
    /// <summary>
    /// LinkAction 로딩 클래스
    /// </summary>
    public class LinkAction : ILoader {
        public LinkAction () {
        }

        public void Execute (XmlNode xmlNode, NData.Frame frame) {
            if (null == xmlNode.Attributes ["Name"]) {
                return;
            }

            frame.LinkAction = xmlNode.Attributes ["Name"].InnerText;
        }
    }
}
