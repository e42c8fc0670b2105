/*
 * Reads one movement step of a damage-number animation from the attributes of its XML node.
 */
using System.Globalization;
using System.Xml;

namespace NDamage.NXml.NAnimation
{
    /// <summary>
    /// How far a damage number moves (MoveX, MoveY) between StartTime and EndTime.
    /// </summary>
    public class Position : IAnimation
    {
        public float StartTime;
        public float EndTime;
        public float MoveX;
        public float MoveY;

        public void ReadXml(XmlNode node)
        {
            // InvariantCulture makes "0.5" parse the same on devices whose locale writes decimals
            // with a comma. If an attribute is absent, the indexer returns null and the line
            // throws.
            StartTime = float.Parse(node.Attributes["StartTime"].InnerText, CultureInfo.InvariantCulture);
            EndTime = float.Parse(node.Attributes["EndTime"].InnerText, CultureInfo.InvariantCulture);
            MoveX = float.Parse(node.Attributes["MoveX"].InnerText, CultureInfo.InvariantCulture);
            MoveY = float.Parse(node.Attributes["MoveY"].InnerText, CultureInfo.InvariantCulture);
        }
    }
}
