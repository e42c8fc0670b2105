/*
 * Clears the buff skill of one pet deck slot after a successful ack. It reads only the deck index,
 * sets the slot's buffSkillIndex to 0, and raises OnSetPetDeckBuffSkill with 0.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_PetBuffSkillRegistClear : IPacket
	{
		public QA_PetBuffSkillRegistClear()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_PetBuffSkillRegistClear; } }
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

				Swift.Infra.Trace.Assert(check == true);

				NFeature.NProperty.PetDeck.Slot findSlot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(deckIndex, out findSlot);

				if (findSlot != null)
				{
					findSlot.buffSkillIndex = 0;
				}

				// The event still fires with index 0 when no slot matched the deck index and
				// nothing was written.
				ushort buffSkillIndex = 0;
				Logic.NEvent.Static.GameUser.OnSetPetDeckBuffSkill(deckIndex, buffSkillIndex);
			}
		}
	}
}
