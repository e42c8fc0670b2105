/*
 * Posts the net-pyramid start request with no payload beyond the protocol code. Send creates the
 * stateless command and executes it immediately. Description returns the command name with an
 * empty argument.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NNetPyramid
{
    public class QA_Start : ICommand
    {
        // Constructor
        public QA_Start() {
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_NetPyramidStart {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_NetPyramidStart);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            QA_Start q = new QA_Start();
            q.Execute();
        }
    }
}
