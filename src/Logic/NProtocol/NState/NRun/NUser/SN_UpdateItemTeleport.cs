/*
 * Forwards an item teleport update after a successful ack. It reads a character slot number, an
 * option flag, a destination map and a second map value, and passes all four to the game-user
 * event. The slot is a 2-byte ushort and both maps are 8-byte ulongs, so both order and width must
 * match the packet.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_UpdateItemTeleport : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_UpdateItemTeleport;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                ushort charSlotNo;
                bool option;
                bool read;
                ulong toMap;
                ulong differentToMap;
                read = reader.Read(out charSlotNo);
                read = reader.Read(out option);
                read = reader.Read(out toMap);
                read = reader.Read(out differentToMap);

                Swift.Infra.Trace.Assert(primitive == read);

                Logic.NEvent.Static.GameUser.OnUpdateItemTeleport(charSlotNo, option, toMap, differentToMap);
            }
        }
    }
}
