/*
 * Posts an elite return-position request that carries no fields, only its packet code. Send builds
 * the command and executes it straight away on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_ReturnPosition : ICommand
    {
        public CQ_ReturnPosition() 
        {

        }

        public string Description
        {
            get { return string.Format("NElite.CQ_ReturnPosition :"); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_ReturnPosition);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new CQ_ReturnPosition();
            command.Execute();
        }


    }

}
