using System;

namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Extra part of an action (normal, dead, skill, ride, wings).
    /// </summary>
    public abstract class IExtra : IWait
    {
        public abstract Byte Type { get; }
        public abstract String Name { get; }

        public abstract void Serialize(System.Xml.XmlWriter xmlWriter);
    }
}
