/*
 * Sends the chosen elite reward. Execute writes the uint selectIndex as the only field and posts
 * it on the shared channel, and Description shows the same index. Send builds and executes the
 * command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_SelectReward : ICommand 
    {
        private uint selectIndex;

        public CQ_SelectReward(uint selectIndex) 
        {
            this.selectIndex = selectIndex;
        }

        public string Description
        {
            get { return string.Format("NElite.CQ_SelectReward : {0}", selectIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_SelectReward);
            writer.Write(selectIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(uint selectIndex)
        {
            var command = new CQ_SelectReward(selectIndex);
            command.Execute();
        }
    }

}
