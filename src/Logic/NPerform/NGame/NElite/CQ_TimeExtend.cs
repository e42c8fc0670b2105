/*
 * Posts an elite time extend request with an empty payload, only the packet code. Send constructs
 * the command and runs it immediately on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_TimeExtend : ICommand 
    {
        public CQ_TimeExtend() 
        {

        }

        public string Description
        {
            get { return string.Format("NElite.CQ_TimeExtend : "); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_TimeExtend);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new CQ_TimeExtend();
            command.Execute();
        }
    }

}
