/*
 * Reacts to a wait-room update notice by raising the room change event, without reading anything
 * from the packet.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_RoomChange : IPacket
	{
		public SN_RoomChange()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 준비실 갱신
				return NCode.Game.Expedition.SN_RoomChange;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Logic.NEvent.Static.GameExpedition.OnRoomChange();
		}
	}
}
