/*
 * Handles the reply to a cash-paid revive in an expedition. A successful ack closes the revive
 * popup; a failed one returns with no event.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_ReviveCash : IPacket
	{
		public QA_ReviveCash()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 부활캐시 동기
				return (uint)NCode.Game.Expedition.QA_ReviveCash;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
				// 부활팝업 닫기
				Logic.NEvent.Static.GameExpedition.OnCloseExpeditionRevivePopup();
			}
		}
	}
}
