/*
 * Consumes the ack for starting a guild banquet. Whether it succeeds or fails, nothing further is
 * read and no event is raised.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
	class QA_GuildBanquetStart : IPacket
	{
		public QA_GuildBanquetStart()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 길드연회 시작 비동기
				return NCode.Game.Guild.QA_GuildBanquetStart;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (true != ack.Success)
				{
					return;
				}
			}
		}
	}
}
