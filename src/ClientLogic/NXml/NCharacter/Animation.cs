/*
 * Loads character animation definitions from XML text assets under Resources and keeps them by
 * animation name. ReadXml reads an index asset whose entries name further animation files. Each
 * file is parsed into a Data object, and its frames are filled by passing each XML element to the
 * shared NAnimation.Static loader list, which picks a loader by element name. GetData and
 * GetAnimationList only see what ReadXml has already loaded, so it has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using ClientLogic.NXml.NCharacter.NAnimation.NData;

namespace ClientLogic.NXml.NCharacter
{
    public class Animation : IXmlDataObject
    {
        public Animation ()
        {
        }
		
        /// <summary>
        /// 프레임 데이터 처리
        /// </summary>
        /// <returns>
        /// The frame data.
        /// </returns>
        /// <param name='frameNode'>
        /// Frame node.
        /// </param>
        private Frame ProcessFrameData (XmlNode frameNode)
        {
            // The frame element itself goes to LoadProperty first, then each child does. Static
            // picks the loader whose class name equals the element name, so Group and Node
            // children add entries to this frame and elements with other names are ignored.
            Frame frameData = new Frame ();
			
            NAnimation.Static.Instance.LoadProperty (frameNode, frameData);
			
            for (XmlNode xmlNode = frameNode.FirstChild; null != xmlNode; xmlNode = xmlNode.NextSibling) {
                NAnimation.Static.Instance.LoadProperty (xmlNode, frameData);
            }
			
            return frameData;
        }
        /// <summary>
        /// Keyed by the Name attribute of a file's top-level element; the first file to use a name
        /// keeps it.
        /// </summary>
        private Dictionary<string, Data> _treeAnimationData = new Dictionary<string, Data> ();
		
        /// <summary>
        /// Animation Xml파일 읽기
        /// </summary>
        /// <param name='filePath'>
        /// File path.
        /// </param>
        private void ReadAnimationFile (string filePath)
        {
            TextAsset textAsset = Resources.Load<TextAsset> (filePath);
            // A path with no matching resource is skipped without error, leaving the dictionary
            // unchanged.
            if (null == textAsset) {
                return;
            }
			
            XmlDocument xmlDocument = new XmlDocument ();
            xmlDocument.LoadXml (textAsset.text);
			
            XmlNode rootNode = xmlDocument.FirstChild;
			
            for (; null != rootNode; rootNode = rootNode.NextSibling) {
                string animationName = rootNode.Attributes ["Name"].InnerText;
                if (_treeAnimationData.ContainsKey (animationName)) {
                    // Only the first top-level element of a file is examined; if its name is
                    // already loaded, the whole file is ignored.
                    break;
                }
				
                Data dataAnimation = new Data ();
                dataAnimation.AnimationName = animationName;
                dataAnimation.Length = int.Parse (rootNode.Attributes ["Length"].InnerText);
                dataAnimation.Loop = bool.Parse (rootNode.Attributes ["Loop"].InnerText);
				
                for (XmlNode frameNode = rootNode.FirstChild; null != frameNode; frameNode = frameNode.NextSibling) {
                    Frame frameData = ProcessFrameData (frameNode);
                    // MaxDelay is the sum of all frame delays, e.g. frames with delays 3, 5 and 2
                    // give 10.
                    dataAnimation.MaxDelay += frameData.Delay;
                    dataAnimation.ListFrames.Add (frameData);
                }
				
                _treeAnimationData.Add (animationName, dataAnimation);
                break;
            }
        }
		
        /// <summary>
        /// 이름(키값)을 가지고 데이타를 얻기
        /// </summary>
        /// <param name='animationName'>
        /// Animation name.
        /// </param>
        public Data GetData (string animationName)
        {
            if (!_treeAnimationData.ContainsKey (animationName)) {
                // Returns null rather than throwing when the name was never loaded.
                return null;
            }
			
            return _treeAnimationData [animationName];
        }
		
        public List<string> GetAnimationList ()
        {
            // Builds a fresh list of the loaded names, so callers may change it without touching
            // the dictionary.
            List<string> listAnimationPath = new List<string> ();
            Dictionary<string, Data>.Enumerator iter = _treeAnimationData.GetEnumerator ();
            while (iter.MoveNext ()) {
                listAnimationPath.Add (iter.Current.Key);
            }
            return listAnimationPath;
        }
        #region 파일 읽기
        /// <summary>
        /// 읽기
        /// </summary>
        public void ReadXml ()
        {
            TextAsset textAsset = null;
            textAsset = Resources.Load<TextAsset> ("Xml/Animation/AnimationList");
			
            XmlDocument xmlDoc = new XmlDocument ();
            xmlDoc.LoadXml (textAsset.text);
			
            XmlNode animationListNode = xmlDoc.FirstChild.FirstChild;
            for (; null != animationListNode; animationListNode = animationListNode.NextSibling) {
                string animationPath = animationListNode.Attributes ["Path"].InnerText;
                ReadAnimationFile (animationPath);
            }
        }
        #endregion
    }

}
