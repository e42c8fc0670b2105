/*
 * Reads the user's location list after a successful ack. A ushort count comes first, followed by
 * that many LocationView records, each built directly from the reader. The finished list is passed
 * to the game-user event even when the count is 0.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using System.Collections.Generic;
    using Logic.NFeature;
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 나의 광장 정보를 읽어서 알려준다.
    /// </summary>
    internal class SN_ReadLocation : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_ReadLocation;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (false == headerAck.Success)
                    return;

                bool read;
                ushort locationSize;

                read = reader.Read(out locationSize);

                Swift.Infra.Trace.Assert(primitive == read);

                List<LocationView> location = new List<LocationView>();

                for (ushort i = 0; i < locationSize; i++)
                {
                    // Each LocationView constructor reads one record, so the records must be built
                    // in stream order.
                    LocationView info = new LocationView(reader);
                    location.Add(info);
                }

                Logic.NEvent.Static.GameUser.OnReadLocation(location);
            }
        }
    }
}
