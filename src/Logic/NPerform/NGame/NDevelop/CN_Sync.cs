/*
 * Posts a development sync packet that carries only its code and no payload. Send creates the
 * command and runs it at once on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;
using Logic.NProtocol.NState;

namespace Logic.NPerform.NGame.NDevelop
{

    public class CN_Sync : ICommand 
    {
        public CN_Sync() 
        { 
        }

        public string Description
        {
            get { return string.Format("Develop.CN_Sync"); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Develop.CN_Sync);
            Static.Entity.Channel.Post(writer);
        }
        public static void Send()
        {
            var command = new CN_Sync();
            command.Execute();
        }
    }

}
