/*
 * Requests ranker information. The character number, a type and a ranking are written in that
 * order onto a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 04. 랭커 정보
	public class QA_RankerInfo : ICommand
	{
		private long charNo  = 0;
		private int type     = 0;
		private int ranking  = 0;

		public QA_RankerInfo(long charNo, int type, int ranking)
		{
			this.charNo  = charNo;
			this.type    = type;
			this.ranking = ranking;
		}

		/// <summary>
		/// The log text carries no argument values.
		/// </summary>
		public string Description { get { return string.Format("Expedition.QA_RankerInfo : "); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_RankerInfo);
			// The character number is written as a signed long, followed by the two ints.
			writer.Write(charNo);
			writer.Write(type);
			writer.Write(ranking);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(long charNo, int type, int ranking)
		{
			QA_RankerInfo that = new QA_RankerInfo(charNo, type, ranking);
			that.Execute();
		}
	}
}
