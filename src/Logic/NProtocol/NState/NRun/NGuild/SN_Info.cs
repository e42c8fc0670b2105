/*
 * Builds a new guild from the full guild payload and installs it as the player's guild. It marks
 * loading complete, clears any pending join request, schedules a re-sort and raises the info
 * event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_Info : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_Info; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            //길드 정보.
            Logic.NFeature.Guild guild = new Logic.NFeature.Guild();
            guild.Deserialize(reader);
            Logic.Static.Entity.User.Property.Guilder.Guild = guild;
            Logic.Static.Entity.User.Property.Guilder.LoadComplete = true;
            Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo = 0;

            guild.AddSortFrame();

            //길드 패킷 전달..
            Logic.NEvent.Static.GameGuild.OnInfo();
        }
    }
}
