/*
 * Requests entry to the guild banquet with a packet that carries only its protocol code; Send
 * builds the command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 47. 길드연회입장
	public class QA_BanquetEnter : ICommand
	{
		public QA_BanquetEnter()
		{
		}

		public string Description { get { return string.Format("Guild.QA_BanquetEnter"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_BanquetEnter);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_BanquetEnter that = new QA_BanquetEnter();
			that.Execute();
		}
	}
}
