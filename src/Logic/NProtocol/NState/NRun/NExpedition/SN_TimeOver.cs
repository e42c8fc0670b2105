/*
 * Raises the expedition time-over event when its notice arrives, without reading anything from the
 * packet.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_TimeOver : IPacket
	{
		public SN_TimeOver()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 시간초과 알림
				return NCode.Game.Expedition.SN_TimeOver;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Logic.NEvent.Static.GameExpedition.OnTimeOver();
		}
	}
}
