/*
 * Sends the selection for the extra elite reward. Execute writes the uint selectIndex as the only
 * field, the same layout CQ_SelectReward uses under a different packet code, and posts it. Send
 * builds and runs the command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class QA_OneMoreRewardSelect : ICommand 
    {
        private uint selectIndex;
        public QA_OneMoreRewardSelect(uint selectIndex) 
        {
            this.selectIndex = selectIndex;
        }

        public string Description
        {
            get { return string.Format("NElite.QA_OneMoreRewardSelect : {0}", selectIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.QA_OneMoreRewardSelect);
            writer.Write(selectIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(uint selectIndex)
        {
            var command = new QA_OneMoreRewardSelect(selectIndex);
            command.Execute();
        }
    }

}
