/*
 * Refreshes the guild's buff data from the packet, then reads the member capacity that follows it.
 * Both are stored before the buff-info event is raised. With no guild, nothing is read.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_LearnBuff : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_LearnBuff; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;
            
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (null == guild) { return; }

            guild.DeserializeGuildBuff(reader);

            // The capacity sits after the buff block, so it can only be read once
            // DeserializeGuildBuff has consumed that block.
            parseFlag &= reader.Read(out System.Int32 memberCount);
            guild.guilderMaxCount = memberCount;

            Logic.NEvent.Static.GameGuild.OnBuffInfo();
        }
    }
}
