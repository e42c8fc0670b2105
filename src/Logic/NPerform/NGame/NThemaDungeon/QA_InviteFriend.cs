/*
 * Posts a thema-dungeon invite for a friend, writing the character number as a ulong and then the
 * character name string. Send wraps construction and Execute. Description shows none of the
 * values, only the command name.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class QA_InviteFriend : ICommand
    {
        // Constructor
        private ulong charNo;
        private string charName;
        public QA_InviteFriend(ulong charNo, string charName) {
            this.charNo = charNo;
            this.charName = charName;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_InviteFriend {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_InviteFriend);
            // The number comes before the name in the payload.
            w.Write(charNo);
            w.Write(charName);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(ulong charNo, string charName) {
            QA_InviteFriend q = new QA_InviteFriend(charNo, charName);
            q.Execute();
        }
    }
}
