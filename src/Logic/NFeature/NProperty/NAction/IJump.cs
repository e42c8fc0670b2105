using System;

namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Jump part of an action (land, rise, fall, fly, climb, chain).
    /// </summary>
    public abstract class IJump : IWait
    {
        public abstract bool IsJumping { get; }
        public abstract bool IsOverwrite { get; }
        public abstract Byte Type { get; }
        public abstract String Name { get; }

        public abstract void Serialize(System.Xml.XmlWriter xmlWriter);
    }
}
