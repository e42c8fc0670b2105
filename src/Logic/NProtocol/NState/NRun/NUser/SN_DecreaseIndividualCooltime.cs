/*
 * Forwards an individual cooldown reduction. It reads a ushort head and then an int nNowts, with
 * no ack header first, and passes both unchanged to the game-user event. The head is two bytes
 * wide; reading it as a wider type would shift where the int is read from.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_DecreaseIndividualCooltime : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_DecreaseIndividualCooltime;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            ushort iHead;
            int nNowts;
            bool read;

            read = reader.Read(out iHead);
            read = reader.Read(out nNowts);

            Swift.Infra.Trace.Assert(primitive == read);

            Logic.NEvent.Static.GameUser.OnDecreaseIndividualCooltime(iHead, nNowts);
        }
    }
}
