/*
 * Posts a thema-dungeon return-position request that holds only its protocol code. Send creates a
 * stateless command and executes it at once. Description renders as the command name followed by
 * an empty argument.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class QA_ReturnPosition : ICommand
    {
        // Constructor
        public QA_ReturnPosition() {
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_ReturnPosition {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_ReturnPosition);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            QA_ReturnPosition q = new QA_ReturnPosition();
            q.Execute();
        }
    }
}
