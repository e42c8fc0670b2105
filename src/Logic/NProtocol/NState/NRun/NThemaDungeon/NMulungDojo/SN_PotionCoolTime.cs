/*
 * Reads the potion cooldown start and end times, asserting after each read. It stores them on the
 * user's dojo state and raises the cooldown event with the same two values.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class SN_PotionCoolTime : IPacket
    {
        public SN_PotionCoolTime() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_PotionCoolTime;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            bool OK;

            System.DateTime coolTimeStartTime;
            OK = reader.Read(out coolTimeStartTime);
            Swift.Infra.Trace.Assert(T == OK);

            System.DateTime coolTimeEndTime;
            OK = reader.Read(out coolTimeEndTime);
            Swift.Infra.Trace.Assert(T == OK);

            // Stored before the event fires, so the state and the event arguments agree.
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.CoolTimeStartTime = coolTimeStartTime;
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.CoolTimeEndTime = coolTimeEndTime;

            Logic.NEvent.Static.GameThemaDungeon.OnMulungDojoPotionCoolTime(coolTimeStartTime, coolTimeEndTime);
        }
    }
}
