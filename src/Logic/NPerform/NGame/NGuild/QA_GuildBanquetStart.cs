/*
 * Starts a guild banquet with a packet that carries only its protocol code. The buffIndex and
 * useCristal fields are not set by the constructor or written to the packet.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 길드연회생성
	public class QA_GuildBanquetStart : ICommand
	{
		private int buffIndex = 0;
		private bool useCristal = false;

		public QA_GuildBanquetStart()
		{
		}

		public string Description { get { return string.Format("Guild.QA_GuildBanquetStart"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_GuildBanquetStart);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_GuildBanquetStart that = new QA_GuildBanquetStart();
			that.Execute();
		}
	}
}
