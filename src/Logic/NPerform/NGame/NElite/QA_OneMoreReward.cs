/*
 * Posts an elite one-more-reward request with no payload beyond its code. Send builds the command
 * and executes it right away on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class QA_OneMoreReward : ICommand 
    {
        public QA_OneMoreReward() 
        {

        }

        public string Description
        {
            get { return string.Format("NElite.QA_OneMoreReward : "); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.QA_OneMoreReward);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new QA_OneMoreReward();
            command.Execute();
        }
    }

}
