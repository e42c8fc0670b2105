/*
 * Battler contract: Option, a settable Level, IsEnable and Result, filled from an AReader by
 * Deserialize or DeserializeEnter, written to XML, with OnChanged as a change hook.
 */
using System.Xml;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty.NBattler
{
    public interface IBattler
    {
        void OnChanged();

        Option Option { get; }
        int Level { get; set; }
        bool IsEnable { get; }
        BattlerResult Result { get; }

        void Deserialize(AReader reader);
        void DeserializeEnter(AReader reader);
        void Serialize(XmlWriter xmlWriter);
    }
}
