/*
 * Completes a join. It deserializes the full guild from the packet, installs it as the player's
 * guild, clears the pending join number, schedules a re-sort and raises the join event. Unlike the
 * info handler, it does not set LoadComplete.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_Join : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_Join; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            //가입인데 사실, 가입정상에 대한 데이터가 해당 메시지로 떨어진다...
            //길드 정보.
            Logic.NFeature.Guild guild = new Logic.NFeature.Guild();
            guild.Deserialize(reader);
            Logic.Static.Entity.User.Property.Guilder.Guild = guild;
            Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo = 0;

            guild.AddSortFrame();

            Logic.NEvent.Static.GameGuild.OnJoin();
        }
    }
}
