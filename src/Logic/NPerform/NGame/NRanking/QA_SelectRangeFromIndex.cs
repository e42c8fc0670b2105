/*
 * Asks for a ranking range by search type, job type, scroll flag and starting rank. Send posts the
 * packet and then raises the ranking OnSearching event, which a bare Execute skips.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NRanking
{
	public class QA_SelectRangeFromIndex : ICommand
	{
		private ushort searchType;

		private ushort jobType;

		private byte isUpScroll;

		private long startRank;

		public string Description
		{
			get
			{
				// Only the search and job types are traced, not the scroll flag or the start rank.
				return string.Format("Ranking.QA_SelectRangeFromIndex : {0} / {1}", searchType, jobType);
			}
		}

		public QA_SelectRangeFromIndex(ushort searchType, ushort jobType, byte isUpScroll, long startRank)
		{
			this.searchType = searchType;
			this.jobType = jobType;
			this.isUpScroll = isUpScroll;
			this.startRank = startRank;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectRangeFromIndex);
			// The wire order is ushort, ushort, byte, then long, matching the constructor.
			writer.Write(searchType);
			writer.Write(jobType);
			writer.Write(isUpScroll);
			writer.Write(startRank);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort searchType, ushort jobType, byte isUpScroll, long startRank)
		{
			QA_SelectRangeFromIndex command = new QA_SelectRangeFromIndex(searchType, jobType, isUpScroll, startRank);
			command.Execute();
			Logic.NEvent.Static.GameRanking.OnSearching();
		}
	}
}
