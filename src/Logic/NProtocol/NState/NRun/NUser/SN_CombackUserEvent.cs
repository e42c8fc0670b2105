/*
 * Sets the account's comeback-event display flag when the ack header reports success. The packet
 * carries no other fields. A failed ack leaves the flag as it was, and this handler only ever sets
 * it to true.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_CombackUserEvent : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_CombackUserEvent;
            }
        }

        public void Execute(Reader reader)
        {
            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                Logic.Static.Entity.Account.Attendent.IsShowComebackUserEvent = true;
            }
        }
    }
}
