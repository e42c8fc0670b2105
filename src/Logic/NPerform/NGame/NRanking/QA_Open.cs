/*
 * Posts an empty Ranking QA_Open request, and Send then raises the ranking OnSearching event,
 * which a bare Execute does not do.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NRanking
{
	internal class QA_Open : ICommand
	{
		public string Description
		{
			get
			{
				return string.Format("Ranking.QA_Open : ");
			}
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Ranking.QA_Open);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_Open command = new QA_Open();
			command.Execute();
			Logic.NEvent.Static.GameRanking.OnSearching();
		}
	}
}
