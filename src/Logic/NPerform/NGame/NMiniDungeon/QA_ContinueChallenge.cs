/*
 * Asks the server to continue a mini-dungeon challenge by posting a packet with no body on the
 * entity's channel. Send builds and runs the command in one step.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class QA_ContinueChallenge : ICommand
    {
        public QA_ContinueChallenge()
        {
        }

        #region " Logic "

        public string Description
        {
            get { return string.Format("MiniDungeon.QA_ContinueChallenge :"); }
        }

        public void Execute()
        {
            // Only the packet code is sent, because the request has no parameters.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.QA_ContinueChallenge);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_ContinueChallenge cmd = new QA_ContinueChallenge();
            cmd.Execute();
        }

        #endregion
    }
}
