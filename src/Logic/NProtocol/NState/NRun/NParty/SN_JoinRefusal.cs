/*
 * Reads a character name and passes it to the party join refusal event. The read's success is
 * checked only by an assert.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_JoinRefusal : IPacket
    {
        #region Constructors
        public SN_JoinRefusal() { }

        public uint Code { get { return NCode.Game.Party.SN_JoinRefusal; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            string charName;
            ret = reader.Read(out charName);
            Swift.Infra.Trace.Assert(depend_true == ret);

            Logic.NEvent.Static.GameParty.OnJoinRefusal(charName);
        }
        #endregion
    }
}
