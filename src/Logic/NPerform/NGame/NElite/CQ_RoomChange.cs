/*
 * Posts an elite room change request with no payload beyond the packet code. Send creates the
 * command and runs it immediately on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_RoomChange : ICommand
    {
        public CQ_RoomChange() 
        {

        }

        public string Description
        {
            get { return string.Format("NElite.CQ_RoomChange : "); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_RoomChange);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new CQ_RoomChange();
            command.Execute();
        }
    }

}
