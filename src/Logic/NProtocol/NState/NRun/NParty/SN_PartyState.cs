/*
 * Applies the auto-invite and party-experience settings sent by the server. Auto invite shows a
 * message only when the stored flag changes. Party experience shows one of two notices on every
 * packet, changed or not, and then both flags are stored on the player.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_PartyState : IPacket
    {
        #region Constructors
        public SN_PartyState() { }

        public uint Code { get { return NCode.Game.Party.SN_PartyState; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            bool invite;
            ret = reader.Read(out invite);

            bool partyExp;
            ret = reader.Read(out partyExp);
            Swift.Infra.Trace.Assert(depend_true == ret);

            // The stored value is compared before it is assigned, so equal values show no message.
            if (!Logic.Static.Entity.User.Property.Player.AutoInvite && invite)
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticRecruit_Set");
            else if (Logic.Static.Entity.User.Property.Player.AutoInvite && !invite)
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Party_AutomaticRecruit_Release");
            Logic.Static.Entity.User.Property.Player.AutoInvite = invite;

            // The else branch takes every false value, so exactly one notice appears per packet.
            if (partyExp)
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("PartyRest_Notice_Text_1");
            else if (!partyExp)
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("PartyRest_Notice_Text_2");

            Logic.Static.Entity.User.Property.Player.PartyExp = partyExp;
        }
        #endregion
    }
}
