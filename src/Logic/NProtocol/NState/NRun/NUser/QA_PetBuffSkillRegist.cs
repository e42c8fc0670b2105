/*
 * Applies a confirmed pet deck buff skill registration. After a successful ack it reads a deck
 * index byte and a buff skill index. It writes the skill index into the matching PetDeck slot,
 * then raises OnSetPetDeckBuffSkill.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_PetBuffSkillRegist : IPacket
	{
		public QA_PetBuffSkillRegist()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_PetBuffSkillRegist; } }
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

				ushort buffSkillIndex;
				check = reader.Read(out buffSkillIndex);

				Swift.Infra.Trace.Assert(check == true);

				NFeature.NProperty.PetDeck.Slot findSlot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(deckIndex, out findSlot);

				if (findSlot != null)
				{
					findSlot.buffSkillIndex = buffSkillIndex;
				}

				// The event fires even when no slot matches the deck index, so listeners always
				// get the pair the server sent.
				Logic.NEvent.Static.GameUser.OnSetPetDeckBuffSkill(deckIndex, buffSkillIndex);
			}
		}
	}
}
