/*
 * Requests creation of a guild banquet with a packet that carries only its protocol code; Send
 * builds the command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;
namespace Logic.NPerform.NGame.NGuild
{
	// 46. 길드연회생성
	public class QA_BanquetCreate : ICommand
	{
		public QA_BanquetCreate()
		{
		}

		public string Description { get { return string.Format("Guild.QA_BanquetCreate"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_BanquetCreate);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_BanquetCreate that = new QA_BanquetCreate();
			that.Execute();
		}
	}
}
