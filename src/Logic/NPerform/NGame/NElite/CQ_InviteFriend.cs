/*
 * Sends an elite friend invite. Execute writes the ulong charNo followed by the charName string
 * and posts it on the shared channel. Description shows neither value, and Send builds and
 * executes the command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_InviteFriend : ICommand 
    {
        private ulong charNo;
        private string charName;

        public CQ_InviteFriend(ulong charNo, string charName) 
        {
            this.charNo = charNo;
            this.charName = charName;
        }

        public string Description
        {
            get { return string.Format("NElite.CQ_InviteFriend : "); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_InviteFriend);
            writer.Write(charNo);
            writer.Write(charName);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(ulong charNo, string charName)
        {
            var command = new CQ_InviteFriend(charNo, charName);
            command.Execute();
        }
    }

}
