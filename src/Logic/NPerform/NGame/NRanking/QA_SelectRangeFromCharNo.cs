/*
 * Asks for a ranking range around a character number for a job type. Send posts the packet and
 * then raises the ranking OnSearching event.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NRanking
{
	internal class QA_SelectRangeFromCharNo : ICommand
	{
		private ulong CharNo;

		private ushort JobType;

		public string Description
		{
			get
			{
				// Only the character number is traced; the job type is sent but not logged.
				return string.Format("Ranking.QA_SelectRangeFromCharNo : {0} ", CharNo);
			}
		}

		public QA_SelectRangeFromCharNo(ulong charNo, ushort jobType)
		{
			CharNo = charNo;
			JobType = jobType;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectRangeFromCharNo);
			writer.Write(CharNo);
			writer.Write(JobType);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo, ushort jobType)
		{
			QA_SelectRangeFromCharNo command = new QA_SelectRangeFromCharNo(charNo, jobType);
			command.Execute();
			Logic.NEvent.Static.GameRanking.OnSearching();
		}
	}
}
