/*
 * Handles the reply to an item-based revive in an expedition. A successful ack closes the revive
 * popup; a failed one returns with no event.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_ReviveItem : IPacket
	{
		public QA_ReviveItem()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 부활아이템 동기
				return NCode.Game.Expedition.QA_ReviveItem;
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
