/*
 * Reads the new guild description, stores it on the current guild and raises the
 * description-changed event. parseFlag is AND-combined, so the assert checks the single read.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ChangeDescription : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ChangeDescription; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag &= reader.Read(out System.String guildDescription);
            Swift.Infra.Trace.Assert(true == parseFlag);

            //길드 객체를 들어서 조정하자...
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            guild.guildDesc = guildDescription;

            Logic.NEvent.Static.GameGuild.OnChangeDescription();
        }
    }
}
