/*
 * Posts a thema-dungeon invite for a guild member, writing the guild number, the character number
 * and the character name in that order. Send wraps construction and Execute in one call.
 * Description shows only the command name, not the values.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class QA_InviteGuilder : ICommand
    {
        // Constructor
        private ulong guildNo;
        private ulong charNo;
        private string charName;
        public QA_InviteGuilder(ulong guildNo, ulong charNo, string charName) {
            this.guildNo = guildNo;
            this.charNo = charNo;
            this.charName = charName;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_InviteGuilder {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_InviteGuilder);
            // The two ulongs come before the string, and this order is the payload layout.
            w.Write(guildNo);
            w.Write(charNo);
            w.Write(charName);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(ulong guildNo, ulong charNo, string charName) {
            QA_InviteGuilder q = new QA_InviteGuilder(guildNo, charNo, charName);
            q.Execute();
        }
    }
}
