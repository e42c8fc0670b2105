using System.Globalization;
using System.Xml;

namespace NDamage.NXml.NAnimation
{
    /// <summary>
    /// The sizes a damage number goes through between StartTime and EndTime: InitSize, up to
    /// MaxSize, down to MinSize.
    /// </summary>
    public class Scale : IAnimation
    {
        public float StartTime;
        public float EndTime;
        public float InitSize;
        public float MinSize;
        public float MaxSize;

        public void ReadXml(XmlNode node)
        {
            StartTime = float.Parse(node.Attributes["StartTime"].InnerText, CultureInfo.InvariantCulture);
            EndTime = float.Parse(node.Attributes["EndTime"].InnerText, CultureInfo.InvariantCulture);
            InitSize = float.Parse(node.Attributes["InitSize"].InnerText, CultureInfo.InvariantCulture);
            MinSize = float.Parse(node.Attributes["MinSize"].InnerText, CultureInfo.InvariantCulture);
            MaxSize = float.Parse(node.Attributes["MaxSize"].InnerText, CultureInfo.InvariantCulture);
        }
    }
}
