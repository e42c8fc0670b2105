/*
 * Sends a request to use one item on another: the constructor keeps both item numbers, Execute
 * writes them into a QA_UseInocent packet and posts it on the logic channel, and Send builds and
 * executes one in a single call.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseInocent : ICommand
    {
        private ulong useItemNo;

        private ulong targetItemNo;

        public QA_UseInocent(ulong useItemNo, ulong targetItemNo)
        {
            this.useItemNo = useItemNo;
            this.targetItemNo = targetItemNo;
        }

        /// <summary>
        /// Log text with the packet name and both item numbers, in the order they are written.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseInocent : {0} , {1}", this.useItemNo, this.targetItemNo);
            }
        }

        public void Execute()
        {
            // The scroll being used is written before the target item, and the server reads them
            // in that order.
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseInocent);
            writer.Write(this.useItemNo);
            writer.Write(this.targetItemNo);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong useItemNo, ulong targetItemNo)
        {
            QA_UseInocent self = new QA_UseInocent(useItemNo, targetItemNo);
            self.Execute();
        }
    }
}
