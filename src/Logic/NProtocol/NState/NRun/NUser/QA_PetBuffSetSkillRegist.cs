/*
 * Applies a confirmed pet deck buff set skill registration. After a successful ack it reads a deck
 * index byte and a buff set skill index. It writes the skill index into the matching PetDeck slot,
 * then raises OnSetPetDeckBuffSetSkill.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_PetBuffSetSkillRegist : IPacket
	{
		public QA_PetBuffSetSkillRegist()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_PetBuffSetSkillRegist; } }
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

				ushort buffSetSkillIndex;
				check = reader.Read(out buffSetSkillIndex);

				Swift.Infra.Trace.Assert(check == true);

				NFeature.NProperty.PetDeck.Slot findSlot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(deckIndex, out findSlot);

				if (findSlot != null)
				{
					findSlot.buffSetSkillIndex = buffSetSkillIndex;
				}

				// The event fires even when no slot matches the deck index, so listeners get the
				// server's values whether or not the local slot was updated.
				Logic.NEvent.Static.GameUser.OnSetPetDeckBuffSetSkill(deckIndex, buffSetSkillIndex);
			}
		}
	}
}
