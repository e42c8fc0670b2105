/*
 * Starts fever mode for the local user. FeverMode is always set true, while the max-mode flag and
 * start tick come from the packet, and OnUseFeverBuff is raised after the state is stored so
 * handlers see the new values.
 */
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_UseFeverBuff : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_UseFeverBuff; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out bool feverMaxMode);
            verify = reader.Read(out ulong feverModeStartTick); Trace.Assert(next == verify);

            Logic.Static.Entity.User.FeverBuff.FeverMode = true;
            Logic.Static.Entity.User.FeverBuff.FeverMaxMode = feverMaxMode;
            Logic.Static.Entity.User.FeverBuff.FeverModeStartTick = feverModeStartTick;
            GameWorld.OnUseFeverBuff();
        }
    }
}
