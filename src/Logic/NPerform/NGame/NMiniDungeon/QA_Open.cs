/*
 * Posts a mini-dungeon open request that holds only its packet code. Send builds the command and
 * executes it straight away.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class QA_Open : ICommand
    {
        public QA_Open()
        {
        }

        #region " Logic "

        public string Description
        {
            get { return string.Format("MiniDungeon.QA_Open :"); }
        }

        public void Execute()
        {
            // There are no parameters, so no body is written after the code.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.QA_Open);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_Open cmd = new QA_Open();
            cmd.Execute();
        }

        #endregion
    }
}
