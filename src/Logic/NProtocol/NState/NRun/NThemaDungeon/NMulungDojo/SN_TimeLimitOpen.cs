/*
 * Reads the time at which the dojo opens under its time limit and passes it to the event without
 * storing it.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class SN_TimeLimitOpen : IPacket
    {
        public SN_TimeLimitOpen() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_TimeLimitOpen;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            bool OK;

            System.DateTime limitOpenTime;
            OK = reader.Read(out limitOpenTime);
            Swift.Infra.Trace.Assert(T == OK);

            Logic.NEvent.Static.GameThemaDungeon.OnMulungDojoTimeLimitOpen(limitOpenTime);
        }
    }
}
