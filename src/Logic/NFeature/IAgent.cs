/*
 * Agent contract with a handle, a type byte, a settable Pair object and a Property; action, shape
 * and status are read separately from an AReader, and Serialize writes XML.
 */
using System.Xml;
using Swift.Infra.IO;

namespace Logic.NFeature
{
    public interface IAgent
    {
        object Pair { get; set; }
        byte Type { get; }
        uint Handle { get; }
        Logic.NFeature.NAgent.Property Property { get; }

        void DeserializeAction(AReader reader);
        void DeserializeShape(AReader reader);
        void DeserializeStatus(AReader reader);
        void Serialize(XmlWriter xmlWriter);
    }
}
