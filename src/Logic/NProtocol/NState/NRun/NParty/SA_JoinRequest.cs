/*
 * Handles the answer to a party join request. On a successful ack it reads a character name and
 * raises the join request event with that name. A failed ack returns without reading or raising
 * anything.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SA_JoinRequest : IPacket
    {
        #region Constructors
        public SA_JoinRequest() { }

        public uint Code { get { return NCode.Game.Party.SA_JoinRequest; } }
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

                Logic.NEvent.Static.GameParty.OnJoinRequest(charName);
            }
        }
        #endregion
    }
}
