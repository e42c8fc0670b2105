/*
 * Reads a shot tick, damage, handle and shot effect tick in wire order and passes them unchanged
 * to the remove-shot-effect event; no local state is written.
 */
namespace Logic.NProtocol.NState.NRun.NResult
{
    internal class SN_RemoveShotEffect : IPacket
    {
        public SN_RemoveShotEffect() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Result.SN_RemoveShotEffect;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            ulong shotTick;
            int damage;
            uint handle;
            uint shotEffectTick;

            bool OK = reader.Read(out shotTick);
            OK = reader.Read(out damage);
            OK = reader.Read(out handle);
            OK = reader.Read(out shotEffectTick);
            Swift.Infra.Trace.Assert(T == OK);

            // The handle is forwarded raw; no agent lookup is made for it here.
            Logic.NEvent.Static.GameResult.OnRemoveShotEffect(shotTick, damage, handle, shotEffectTick);
        }
    }
}
