/*
 * Handles the server's answer to an automatic join request. A failed ack returns before any field
 * is read. On success it reads the join and invite flags and shows a system message for each flag
 * that changed. It then stores both flags on the player and raises the auto-join event with the
 * join flag.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class QA_AutomaticJoin : IPacket
    {
        #region Constructors
        public QA_AutomaticJoin() { }

        public uint Code { get { return NCode.Game.Party.QA_AutomaticJoin; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            // The Ack is built from the reader before the payload reads, and disposal at the end
            // of the using block also covers the early return.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                bool join;
                ret = reader.Read(out join);

                bool invite;
                ret = reader.Read(out invite);
                Swift.Infra.Trace.Assert(depend_true == ret);

                // A message appears only on a transition: off to on shows the set message, on to
                // off shows the release message, and an unchanged flag shows nothing. The
                // comparison must run before the assignment that follows.
                if (!Logic.Static.Entity.User.Property.Player.AutoJoin && join)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticJoin_Set");
                else if (Logic.Static.Entity.User.Property.Player.AutoJoin && !join)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticJoin_Release");
                Logic.Static.Entity.User.Property.Player.AutoJoin = join;

                if (!Logic.Static.Entity.User.Property.Player.AutoInvite && invite)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticRecruit_Set");
                else if (Logic.Static.Entity.User.Property.Player.AutoInvite && !invite)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticRecruit_Release");
                Logic.Static.Entity.User.Property.Player.AutoInvite = invite;

                // Once auto join is off, AutoJoinBlock is also cleared.
                if(!Logic.Static.Entity.User.Property.Player.AutoJoin)
                    Logic.Static.Entity.User.Property.Player.AutoJoinBlock = false;     //블럭 풀리게

                Logic.NEvent.Static.GameParty.OnAutomaticJoin(join);
            }
        }
        #endregion
    }
}
