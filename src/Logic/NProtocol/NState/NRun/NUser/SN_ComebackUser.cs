/*
 * Marks the comeback reward popup for display and records which table row it uses. After a
 * successful ack it reads one uint table index and stores it on the account's Attendent state,
 * next to the popup flag. Both values are written only after the ack succeeds and the index has
 * been read.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_ComebackUser : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ComebackUser;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                uint nTableIndex;
                bool read = reader.Read(out nTableIndex);

                Swift.Infra.Trace.Assert(primitive == read);

                Logic.Static.Entity.Account.Attendent.IsShowComebackUserRewardPopup = true;
                Logic.Static.Entity.Account.Attendent.ComebackUserTableIndex = nTableIndex;
            }
        }
    }
}
