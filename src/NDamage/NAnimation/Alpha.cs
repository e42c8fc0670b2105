using System.Globalization;
using System.Xml;

namespace NDamage.NXml.NAnimation
{
    /// <summary>
    /// When a damage number fades out, in seconds from the start of its display.
    /// </summary>
    public class Alpha : IAnimation
    {
        public float StartTime;
        public float EndTime;

        public void ReadXml(XmlNode node)
        {
            StartTime = float.Parse(node.Attributes["StartTime"].InnerText, CultureInfo.InvariantCulture);
            EndTime = float.Parse(node.Attributes["EndTime"].InnerText, CultureInfo.InvariantCulture);
        }
    }
}
