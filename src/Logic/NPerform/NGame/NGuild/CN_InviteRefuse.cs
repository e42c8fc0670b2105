/*
 * Refuses a guild invitation. It sends only the guild number, posted on the shared channel through
 * Send and Execute.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 25.길드가입거부
	public class CN_InviteRefuse : ICommand
	{
		private ulong guildNo = 0;

		public CN_InviteRefuse(ulong guildNo)
		{
			this.guildNo = guildNo;
		}

		public string Description { get { return string.Format("Guild.CN_InviteRefuse {0}", guildNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.CN_InviteRefuse);
			// The guild number is the only payload.
			writer.Write(guildNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong guildNo)
		{
			CN_InviteRefuse that = new CN_InviteRefuse(guildNo);
			that.Execute();
		}
	}
}
