using System.Xml;

namespace NDamage
{
    namespace NXml
    {
        namespace NAnimation
        {
            // 공통 인터페이스 (IAnimation) 설계
            public interface IAnimation
            {
                /// <summary>
                /// Each implementation reads its own settings from the XML node.
                /// </summary>
                void ReadXml(XmlNode node); // 각각 읽어들인다.
            }
        }
    }
}
