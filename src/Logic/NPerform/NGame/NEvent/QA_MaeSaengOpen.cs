/*
 * Posts an open request for one slot of an event. Execute writes eventIndex and then slotIndex,
 * both ints, and posts the packet on the shared channel. Send constructs and executes the command,
 * and Description lists both indices.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NEvent
{
    public class QA_MaeSaengOpen : ICommand 
    {
        private int eventIndex;
        private int slotIndex;

        public QA_MaeSaengOpen(int eventIndex, int slotIndex) 
        {
            this.eventIndex = eventIndex;
            this.slotIndex = slotIndex;
        }

        public string Description
        {
            get { return string.Format("NEvent.QA_MaeSaengOpen : {0} / {1}", eventIndex, slotIndex); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Event.QA_MaeSaengOpen);
            writer.Write(eventIndex);
            writer.Write(slotIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int eventIndex, int slotIndex)
        {
            var command = new QA_MaeSaengOpen(eventIndex, slotIndex);
            command.Execute();
        }
    }

}
