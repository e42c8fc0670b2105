/*
 * Applies a confirmed pet deck buff item registration. After a successful ack it reads a deck
 * index byte and a buff item index. It writes the item index into the matching slot of the user's
 * PetDeck, then raises OnSetPetDeckBuffItem.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_PetBuffItemRegist : IPacket
	{
		public QA_PetBuffItemRegist()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_PetBuffItemRegist; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				byte deckIndex;
				check = reader.Read(out deckIndex);

				ushort buffItemIndex;
				check = reader.Read(out buffItemIndex);

				Swift.Infra.Trace.Assert(check == true);

				NFeature.NProperty.PetDeck.Slot findSlot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(deckIndex, out findSlot);

				if (findSlot != null)
				{
					findSlot.buffItemIndex = buffItemIndex;
				}

				// The event fires even when no slot matches the deck index, so listeners always
				// get the pair the server sent.
				Logic.NEvent.Static.GameUser.OnSetPetDeckBuffItem(deckIndex, buffItemIndex);
			}
		}
	}
}
