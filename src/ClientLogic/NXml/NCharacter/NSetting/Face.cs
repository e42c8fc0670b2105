/*
 * Reads the standing facial expressions from XML into both a list and a by-name lookup on the
 * shared character settings, then orders the list by stand time.
 */
using System;
using System.Xml;
using ClientLogic.NXml.NCharacter.NSetting.NData;

namespace ClientLogic.NXml.NCharacter.NSetting
{
    public class Face : ILoader
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public Face ()
        {
        }

        /// <summary>
        /// XML을 읽는다.
        /// </summary>
        /// <param name="xmlNode"></param>
        public void Execute(XmlNode xmlNode)
        {
            for (XmlNode child = xmlNode.FirstChild; null != child; child = child.NextSibling)
            {
                if (null == child.Attributes["Code"])
                {
                    // A child without Code or StandTime stops the whole read: later children are
                    // skipped and the list is not sorted.
                    return;
                }
                if (null == child.Attributes["StandTime"])
                {
                    return;
                }

                NData.Face face = new NData.Face();

                face.Name = child.Attributes["Code"].InnerText;
                face.StandTime = int.Parse(child.Attributes["StandTime"].InnerText);

                // 멤버 변수 추가
                XmlData.CharacterSetting.ListStandFace.Add(face);

                XmlData.CharacterSetting.DicStandFace.Add(face.Name, face);
            }

            // 정렬
            XmlData.CharacterSetting.ListStandFace.Sort(delegate(NData.Face lhf, NData.Face rhf)
                                                        {
                                                            if (lhf.StandTime > rhf.StandTime)
                                                                return -1;
                                                            if (lhf.StandTime < rhf.StandTime)
                                                                return 1;

                                                            return 0;
                                                        });
        }
    }
}
