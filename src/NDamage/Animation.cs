using System.Globalization;
using System.Xml;
using NDamage.NXml.NAnimation;

namespace NDamage.NXml
{
    /// <summary>
    /// One named damage-number animation: how long it lasts and its fade, move and scale, each
    /// read by itself from the child element of its name.
    /// </summary>
    public class Animation
    {
        public string Name;
        public float LifeTime;

        public Alpha Alpha = new Alpha();
        public Position Position = new Position();
        public Scale Scale = new Scale();

        public void ReadXml(XmlNode node)
        {
            Name = node.Attributes["Name"].InnerText;
            LifeTime = float.Parse(node.Attributes["LifeTime"].InnerText, CultureInfo.InvariantCulture);

            for (XmlNode child = node.FirstChild; null != child; child = child.NextSibling)
            {
                IAnimation property = null;
                switch (child.Name)
                {
                    case "Alpha": property = Alpha; break;
                    case "Position": property = Position; break;
                    case "Scale": property = Scale; break;
                }
                if (null != property)
                {
                    property.ReadXml(child);
                }
            }
        }
    }
}
