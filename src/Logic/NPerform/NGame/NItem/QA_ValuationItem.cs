/*
 * Posts the Item.QA_ValuationItem request with a single 64-bit item handle over the shared entity
 * channel. Send constructs the command and executes it at once; each Execute makes its own writer,
 * so repeated calls post separate identical packets.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_ValuationItem : ICommand
    {
        private ulong itemHandle;

        public QA_ValuationItem(ulong itemHandle)
        {
            this.itemHandle = itemHandle;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_ValuationItem : 1/{0}", this.itemHandle);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_ValuationItem);
            writer.Write(this.itemHandle);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemHandle)
        {
            QA_ValuationItem self = new QA_ValuationItem(itemHandle);
            self.Execute();
        }
    }
}
