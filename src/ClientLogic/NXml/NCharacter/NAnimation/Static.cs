using System.Collections.Generic;
using System.Xml;
using ClientLogic.NXml.NCharacter.NAnimation.NData;
using ClientLogic.NXml.NCharacter.NAnimation;

namespace ClientLogic.NXml.NCharacter.NAnimation {
    /// <summary>
    /// 데이터 로딩을 위한 인터페이스 정의
    /// </summary>
    public class Static {
        /// <summary>
        /// Loaders are matched to XML elements by their class name, so renaming a loader class
        /// changes which tag it handles.
        /// </summary>
        private List<ILoader>	list	= null;

        public Static () {
            list = new List<ILoader> ();
            list.Add (new Frame ());
            list.Add (new Group ());
            list.Add (new Node ());
            list.Add (new LinkAction ());
        }
				
        /// <summary>
        /// Built once when the type is first used and shared by every load.
        /// </summary>
        private static Static instance = new Static ();
        public static Static Instance {
            get {
                return instance;
            }
        }
		
        /// <summary>
        /// XmlNode 정보에서 데이터 정보로 로딩하기
        /// </summary>
        /// <param name='xmlNode'>
        /// XmlNode 정보
        /// </param>
        /// <param name='frame'>
        /// 데이터 정보
        /// </param>
        public void LoadProperty (XmlNode xmlNode, NData.Frame frame) {
            // Only the first loader whose class name equals the tag runs; an unmatched tag does
            // nothing.
            foreach (ILoader loader in list) {
                if (!loader.GetType ().Name.Equals (xmlNode.Name)) {
                    continue;
                }

                loader.Execute (xmlNode, frame);

                break;
            }
        }
		
    }
}
