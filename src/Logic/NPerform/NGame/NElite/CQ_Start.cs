/*
 * Posts an elite start request that has no fields beyond its code. Send creates the command and
 * executes it at once on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_Start : ICommand 
    {
        public CQ_Start() 
        {

        }

        public string Description
        {
            get { return string.Format("NElite.CQ_Start : "); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_Start);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new CQ_Start();
            command.Execute();
        }
    }

}
