/*
 * Requests level-reward data with a packet that has no body, posted on the entity's channel. Send
 * creates the command and executes it.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadLevelReward : ICommand
    {
        public QA_ReadLevelReward()
        {
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadLevelReward"); }
        }

        public void Execute()
        {
            // Unlike the read requests above that carry a version string, this one sends only its
            // code.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadLevelReward);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_ReadLevelReward cmd = new QA_ReadLevelReward();
            cmd.Execute();
        }
    }
}
