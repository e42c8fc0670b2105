/*
 * Sends the Item.QA_UseRebirthFlame request with two 64-bit item numbers, useItemNo then
 * unBindItemNo, through Static.Entity.Channel. Send builds the command and executes it
 * immediately, and no value is checked before posting.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseRebirthFlame : ICommand
    {
        private ulong useItemNo;

        private ulong unBindItemNo;

        public QA_UseRebirthFlame(ulong useItemNo, ulong unBindItemNo)
        {
            this.useItemNo = useItemNo;
            this.unBindItemNo = unBindItemNo;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseRebirthFlame : {0} , {1}", this.useItemNo, this.unBindItemNo);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseRebirthFlame);
            // The packet has no field tags, so only position separates the two numbers; keep this
            // write order.
            writer.Write(this.useItemNo);
            writer.Write(this.unBindItemNo);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong useItemNo, ulong unBindItemNo)
        {
            QA_UseRebirthFlame self = new QA_UseRebirthFlame(useItemNo, unBindItemNo);
            self.Execute();
        }
    }
}
