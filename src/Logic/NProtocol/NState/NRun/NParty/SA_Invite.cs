/*
 * Handles the answer to a party invite request. On a successful ack it reads a character name and
 * raises the party invite event with it. A failed ack raises nothing.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SA_Invite : IPacket
    {
        #region Constructors
        public SA_Invite() { }

        public uint Code { get { return NCode.Game.Party.SA_Invite; } }
        #endregion


        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                string charName;
                ret = reader.Read(out charName);
                Swift.Infra.Trace.Assert(depend_true == ret);

                Logic.NEvent.Static.GameParty.OnInvite(charName);
            }
        }
        #endregion
    }
}
