/*
 * Sends an elite guild invite. Execute writes guildNo, charNo and charName in that order and posts
 * the packet on the shared channel. The layout differs from CQ_InviteFriend only by the leading
 * guildNo field, and Send builds and runs the command immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_InviteGuilder : ICommand 
    {
        private ulong guildNo;
        private ulong charNo;
        private string charName;

        public CQ_InviteGuilder(ulong guildNo, ulong charNo, string charName) 
        {
            this.guildNo = guildNo;
            this.charNo = charNo;
            this.charName = charName;
        }

        public string Description
        {
            get { return string.Format("NElite.CQ_InviteGuilder : "); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_InviteGuilder);
            writer.Write(guildNo);
            writer.Write(charNo);
            writer.Write(charName);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(ulong guildNo, ulong charNo, string charName)
        {
            var command = new CQ_InviteGuilder(guildNo, charNo, charName);
            command.Execute();
        }
    }

}
