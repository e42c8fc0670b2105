/*
 * Posts a mini-dungeon give-up notice that has no body, only the packet code. Send creates the
 * command and executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class CN_Giveup : ICommand
    {
        public CN_Giveup()
        {
        }

        #region " Logic "

        public string Description
        {
            get { return string.Format("MiniDungeon.CN_Giveup :"); }
        }

        public void Execute()
        {
            // No fields are written, so the packet carries only the code.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.CN_Giveup);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            CN_Giveup cmd = new CN_Giveup();
            cmd.Execute();
        }

        #endregion
    }
}
