/*
 * Relays the end of a world navigation. It reads a result flag, a group and id pair and a
 * flyweight id, asserting each read, and passes them to OnFinishNavigateWorld without touching
 * local state.
 */
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.NSystem.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_FinishNavigate : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_FinishNavigate;  } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out bool result); Trace.Assert(verify, "World.SN_FinishNavigate Deserialize Fail");
            verify = reader.Read(out ushort group); Trace.Assert(verify, "World.SN_FinishNavigate Deserialize Fail");
            verify = reader.Read(out ushort id); Trace.Assert(verify, "World.SN_FinishNavigate Deserialize Fail");
            verify = reader.Read(out int flyweightId); Trace.Assert(verify, "World.SN_FinishNavigate Deserialize Fail");

            GameWorld.OnFinishNavigateWorld(result, group, id, flyweightId);
        }
    }
}
