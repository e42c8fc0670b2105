/*
 * Reads a quest number the server forces the player to give up and passes it to the force give-up
 * event. The read is checked only by an assert.
 */
namespace Logic.NProtocol.NState.NRun.NQuest
{
    class SN_ForceGiveup : IPacket
    {
        #region Constructors
        public SN_ForceGiveup() { }

        public uint Code { get { return NCode.Game.Quest.SN_ForceGiveup; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            ushort questNo;
            ret = reader.Read(out questNo);
            Swift.Infra.Trace.Assert(depend_true == ret);

            Logic.NEvent.Static.GameQuest.OnForceGiveup(questNo);
        }
        #endregion
    }
}
