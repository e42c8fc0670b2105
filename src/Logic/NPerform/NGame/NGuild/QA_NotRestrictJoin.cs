/*
 * Completes a guild join for a guild that does not restrict joining. It sends the guild number and
 * a maximum count on a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 41.가입완료
	public class QA_NotRestrictJoin : ICommand
	{
		private int guildMaxCount = 0;
		private ulong guildNo     = 0;

		public QA_NotRestrictJoin(ulong guildNo, int maxcount)
		{
			this.guildNo       = guildNo;
			// The parameter maxcount is stored as guildMaxCount.
			this.guildMaxCount = maxcount;
		}

		public string Description { get { return string.Format("Guild.QA_NotRestrictJoin : {0}", guildNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_NotRestrictJoin);
			// The guild number goes first and the count second, although the count field is
			// declared first.
			writer.Write(guildNo);
			writer.Write(guildMaxCount);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong guildNo, int guildmaxCount)
		{
			QA_NotRestrictJoin that = new QA_NotRestrictJoin(guildNo, guildmaxCount);
			that.Execute();
		}
	}
}
