/*
 * Reads an x, y position, a value, a width flag and a time in that wire order and passes them to
 * OnFXPosition. Reordering the reads would shift every later field.
 */
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_FXPosition : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_FXPosition; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out int x);
            verify = reader.Read(out int y);
            verify = reader.Read(out int value);
            verify = reader.Read(out bool width);
            verify = reader.Read(out int time); Trace.Assert(next == verify);

            GameWorld.OnFXPosition(x, y, value, width, time);
        }
    }
}
