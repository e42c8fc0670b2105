/*
 * Reads place, time, width flag and value in that order and hands them unchanged to OnFXPlace. The
 * field order differs from SN_FXPosition, so each reader must keep its own sequence.
 */
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_FXPlace : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_FXPlace; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out int place);
            verify = reader.Read(out int time);
            verify = reader.Read(out bool width);
            verify = reader.Read(out int value); Trace.Assert(next == verify);

            GameWorld.OnFXPlace(place, time, width, value);
        }
    }
}
