/*
 * Clears the player's current guild and raises the exit event with the guild's name. The name is
 * captured before clearing, and with no guild it is an empty string.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_Exit : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_Exit; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            string guildName = string.Empty;

            if (Logic.Static.Entity.User.Property.Guilder.Guild != null)
            {
                guildName = Logic.Static.Entity.User.Property.Guilder.Guild.guildName;
            }
	    
            Logic.Static.Entity.User.Property.Guilder.Guild = null;
            
            Logic.NEvent.Static.GameGuild.OnExit(guildName);
        }
    }
}
