/*
 * Posts a mini-dungeon result confirmation through the entity's channel, with no body beyond its
 * packet code. Send wraps construction and Execute.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class CN_ResultConfirm : ICommand
    {
        public CN_ResultConfirm()
        {
        }

        #region " Logic "
        public string Description
        {
            get { return string.Format("MiniDungeon.CN_ResultConfirm :"); }
        }

        public void Execute()
        {
            // Nothing follows the code, because the command holds no state to write.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.CN_ResultConfirm);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            CN_ResultConfirm cmd = new CN_ResultConfirm();
            cmd.Execute();
        }

        #endregion
    }
}
