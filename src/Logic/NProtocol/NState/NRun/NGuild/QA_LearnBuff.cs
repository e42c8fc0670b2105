/*
 * Handles the reply to learning a guild buff. A failed ack sends its error to the learn buff error
 * event, while success raises nothing.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
	class QA_LearnBuff : IPacket
	{
		public QA_LearnBuff()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 버프배우기 비동기
				return NCode.Game.Guild.QA_LearnBuff;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
                    Logic.NEvent.Static.GameGuild.OnLearnBuffError(ack.Error);
					return;
				}
			}
		}
	}
}
