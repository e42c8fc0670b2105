/*
 * Posts an expedition ranking-open packet that carries only its protocol code and no payload; Send
 * creates the command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 03. 랭커 정보
	public class QA_RankingOpen : ICommand
	{
		public QA_RankingOpen()
		{
		}

		public string Description { get { return string.Format("Expedition.QA_RankingOpen : "); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_RankingOpen);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_RankingOpen that = new QA_RankingOpen();
			that.Execute();
		}
	}
}
