/*
 * Posts a Ranking QA_ScoreInsertUpdate packet with a long score and an int record. Send builds and
 * executes the command, and unlike the other ranking requests in this document it raises no
 * searching event.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NRanking
{
	internal class QA_ScoreInsertUpdate : ICommand
	{
		private long Score;

		private int Record;

		public string Description
		{
			get
			{
				return string.Format("Ranking.QA_ScoreInsertUpdate : {0} / {1}", Score, Record);
			}
		}

		public QA_ScoreInsertUpdate(long score, int record)
		{
			Score = score;
			Record = record;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Ranking.QA_ScoreInsertUpdate);
			writer.Write(Score);
			writer.Write(Record);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(long score, int record)
		{
			QA_ScoreInsertUpdate command = new QA_ScoreInsertUpdate(score, record);
			command.Execute();
		}
	}
}
