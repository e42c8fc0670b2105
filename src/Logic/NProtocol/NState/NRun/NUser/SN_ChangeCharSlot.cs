/*
 * Handles the server notice of the character slot count. No ack precedes the payload: it reads one
 * byte, stores it on the Account, and raises OnBuyCharacterSlot.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class SN_ChangeCharSlot : IPacket
	{
		public SN_ChangeCharSlot()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_ChangeCharSlot; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check;

			// 보유슬롯 개수
			byte CharacterSlotCount;
			check = reader.Read(out CharacterSlotCount);

			Logic.Static.Entity.Account.CharacterSlotCount = CharacterSlotCount;
			Logic.NEvent.Static.GameJoin.OnBuyCharacterSlot();
		}
	}
}
