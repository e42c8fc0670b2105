/*
 * Sends the Item.QA_ValuationRetry request with two 64-bit handles, itemHandle then cubeHandle,
 * over the shared entity channel. Send constructs and executes it in one step.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_ValuationRetry : ICommand
    {
        private ulong itemHandle;

        private ulong cubeHandle;

        public QA_ValuationRetry(ulong itemHandle, ulong cubeHandle)
        {
            this.itemHandle = itemHandle;
            this.cubeHandle = cubeHandle;
        }

        public string Description
        {
            get
            {
                // cubeHandle is sent but not shown here; only itemHandle appears, after the fixed
                // "1/".
                return string.Format("Item.QA_ValuationRetry : 1/{0}", this.itemHandle);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_ValuationRetry);
            writer.Write(this.itemHandle);
            writer.Write(this.cubeHandle);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemHandle, ulong cubeHandle)
        {
            QA_ValuationRetry self = new QA_ValuationRetry(itemHandle, cubeHandle);
            self.Execute();
        }
    }
}
