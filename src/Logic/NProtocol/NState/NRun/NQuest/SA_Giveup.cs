/*
 * Handles the answer to a quest give-up. A failed ack returns. Otherwise the quest number is read
 * and passed to the give-up event.
 */
namespace Logic.NProtocol.NState.NRun.NQuest
{
    class SA_Giveup : IPacket
    {
        #region Constructors
        public SA_Giveup() { }

        public uint Code { get { return NCode.Game.Quest.SA_Giveup; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;
            }

            // The quest number is read outside the using block, after the Ack has been disposed.
            ushort questNo;
            ret = reader.Read(out questNo);
            Swift.Infra.Trace.Assert(depend_true == ret);

            Logic.NEvent.Static.GameQuest.OnGiveup(questNo);
        }
        #endregion
    }
}
