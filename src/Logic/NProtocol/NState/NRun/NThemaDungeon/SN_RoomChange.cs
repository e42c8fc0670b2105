/*
 * Raises the room-change event when this notice arrives. No packet fields are read.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_RoomChange : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_RoomChange;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			GameThemaDungeon.OnRoomChange();
		}
	}
}
