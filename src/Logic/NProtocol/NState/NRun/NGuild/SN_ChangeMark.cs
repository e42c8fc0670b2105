/*
 * Reads the new guild mark number, stores it on the current guild and raises the mark-changed
 * event so views can refresh the emblem.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ChangeMark : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ChangeMark; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag &= reader.Read(out System.Int32 guildMark);
            Swift.Infra.Trace.Assert(true == parseFlag);

            //길드 객체를 들어서 조정하자...
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            guild.guildMark = guildMark;

            Logic.NEvent.Static.GameGuild.OnChangeMark();
        }
    }
}
