/*
 * Posts a packet carrying one 64-bit item number under the Item.QA_UseElixir protocol code on the
 * shared entity channel; Send builds the command and executes it immediately.
 */
using Logic.NEvent;

namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseElixir : ICommand
    {
        private ulong itemNo;

        public QA_UseElixir(ulong itemNo)
        {
            this.itemNo = itemNo;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseElixir : 1/{0}", itemNo);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseElixir);
            // The item number is the whole payload after the protocol code.
            writer.Write(this.itemNo);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemNo)
        {
            QA_UseElixir self = new QA_UseElixir(itemNo);
            self.Execute();
        }
    }
}
