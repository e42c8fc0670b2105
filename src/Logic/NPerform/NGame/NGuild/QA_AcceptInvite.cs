/*
 * Accepts a guild invitation. It sends the guild number and a guild maximum count, in that order,
 * on a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 17.가입초대수락
	public class QA_AcceptInvite : ICommand
	{
		private ulong guildNo      = 0;
		private int guildMaxCount  = 0;

		public QA_AcceptInvite(ulong guildNo, int guildMaxCount)
		{
			this.guildNo       = guildNo;
			this.guildMaxCount = guildMaxCount;
		}

		public string Description { get { return string.Format("Guild.QA_AcceptInvite : {0} / {1}", guildNo, guildMaxCount); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_AcceptInvite);
			// The guild number (ulong) comes before the count (int); the packet layout depends on
			// this order.
			writer.Write(guildNo);
			writer.Write(guildMaxCount);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong guildNo, int guildMaxCount)
		{
			QA_AcceptInvite that = new QA_AcceptInvite(guildNo, guildMaxCount);
			that.Execute();
		}
	}
}
