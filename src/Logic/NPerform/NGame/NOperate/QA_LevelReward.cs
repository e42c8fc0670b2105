/*
 * Posts a level-reward claim for one reward index, sent as a uint. Send builds the command and
 * runs Execute at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_LevelReward : ICommand
    {
        private uint index;

        public QA_LevelReward (uint index)
        {
            this.index = index;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_LevelReward : {0}", index); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_LevelReward);
            // The index is the whole body, and it is also shown in Description.
            writer.Write(index);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(uint index)
        {
            QA_LevelReward cmd = new QA_LevelReward(index);
            cmd.Execute();
        }
    }
}
