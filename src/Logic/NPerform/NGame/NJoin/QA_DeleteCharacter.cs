/*
 * Builds a character-deletion request and posts it on the entity's channel. Send creates the
 * command and runs Execute at once, so nothing is kept after the call.
 */
namespace Logic.NPerform.NGame.NJoin
{
    public class QA_DeleteCharacter : ICommand
    {
        private long charNo;
        private bool forceDelete;

        public QA_DeleteCharacter(long charNo, bool forceDelete)
        {
            this.charNo = charNo;
            this.forceDelete = forceDelete;
        }

        #region " Logic "
        public string Description
        {
            get { return string.Format("NJoin.QA_DeleteCharacter {0}/{1}", charNo, forceDelete); }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Join.QA_DeleteCharacter);
            // The packet body is only the character number. forceDelete appears only in
            // Description.
            writer.Write(charNo);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(long charNo, bool forceDelete)
        {
            QA_DeleteCharacter cmd = new QA_DeleteCharacter(charNo, forceDelete);
            cmd.Execute();
        }
        #endregion
    }
}
