/*
 * Handles the answer to an automatic recruit request. On a successful ack it reads the invite
 * flag, shows the set or release message when the flag changes, and stores it on the player. A
 * failed ack leaves the flag untouched.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class QA_AutomaticRecruite : IPacket
    {
        #region Constructors
        public QA_AutomaticRecruite() { }

        public uint Code { get { return NCode.Game.Party.QA_AutomaticRecruit; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                bool invite;
                ret = reader.Read(out invite);
                Swift.Infra.Trace.Assert(depend_true == ret);

                // The stored value is compared before it is overwritten, so equal values show no
                // message.
                if (!Logic.Static.Entity.User.Property.Player.AutoInvite && invite)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticRecruit_Set");
                else if (Logic.Static.Entity.User.Property.Player.AutoInvite && !invite)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticRecruit_Release");
                Logic.Static.Entity.User.Property.Player.AutoInvite = invite;
            }
        }
        #endregion
    }
}
