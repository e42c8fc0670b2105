/*
 * Holds the message, failure type and related agent and character for a static popup, and exposes
 * its control cast to the matching type, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Flyweight = ClientLogic.Table.NFlyweight.NMessage.FailType.Flyweight;
    using Logic.NFeature;

    public class StaticPopup : AObjectControl
    {
        new public NGameObject.NControl.StaticPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.StaticPopup; }
        }

        public string msg;
        public Flyweight failType;
        public IAgent agent;
        public ulong charNo;
    }
}
