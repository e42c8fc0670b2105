/*
 * Sends the Item.QA_UseKarmaScissors request with two 64-bit item numbers, karmaScissorsItemNo
 * first and unBindItemNo second, over the shared entity channel. Send constructs and executes the
 * command in one step.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseKarmaScissors : ICommand
    {
        private ulong karmaScissorsItemNo;

        private ulong unBindItemNo;

        public QA_UseKarmaScissors(ulong karmaScissorsItemNo, ulong unBindItemNo)
        {
            this.karmaScissorsItemNo = karmaScissorsItemNo;
            this.unBindItemNo = unBindItemNo;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseKarmaScissors : {0} , {1}", this.karmaScissorsItemNo, this.unBindItemNo);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseKarmaScissors);
            // The two values are written back to back with no tag, so only their order tells them
            // apart in the packet; swapping these lines swaps what each position carries.
            writer.Write(this.karmaScissorsItemNo);
            writer.Write(this.unBindItemNo);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong karmaScissorsItemNo, ulong unBindItemNo)
        {
            QA_UseKarmaScissors self = new QA_UseKarmaScissors(karmaScissorsItemNo, unBindItemNo);
            self.Execute();
        }
    }
}
