/*
 * Learns a guild buff. It sends a useCristal flag and a buff index on a packet posted on the
 * shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 길드 버프 배우기
	public class QA_LearnBuff : ICommand
	{
		private int buffIndex = 0;
		private bool useCristal = false;

		public QA_LearnBuff(bool useCristal, int buffIndex)
		{
			this.useCristal = useCristal;
			this.buffIndex  = buffIndex;
		}

		/// <summary>
		/// The log text carries no argument values.
		/// </summary>
		public string Description { get { return string.Format("Guild.QA_LearnBuff"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_LearnBuff);
			// The flag is written before the buff index, matching the constructor's parameter
			// order and not the field declaration order.
			writer.Write(useCristal);
			writer.Write(buffIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool useCristal, int buffIndex)
		{
			QA_LearnBuff that = new QA_LearnBuff(useCristal, buffIndex);
			that.Execute();
		}
	}
}
