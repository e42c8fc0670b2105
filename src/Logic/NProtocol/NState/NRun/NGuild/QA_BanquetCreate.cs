/*
 * Handles the reply to creating a guild banquet. Only a failed ack does anything: it passes the
 * ack's error to the banquet create error event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
	class QA_BanquetCreate : IPacket
	{
		public QA_BanquetCreate()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 연회 생성 비동기
				return NCode.Game.Guild.QA_BanquetCreate;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
                    Logic.NEvent.Static.GameGuild.OnBanquetCreatError(ack.Error);
                    return;
				}
			}
		}
	}
}
