/*
 * Handles the call-pet reply by binding a pet deck slot to an existing agent. After a successful
 * status it reads the slot index and an agent number, finds the slot, and stores on it the agent
 * found by that number in the agent container. It then signals a battler change and raises the
 * call-pet event. A failed status returns with no change.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_CallPet : IPacket
	{
		public SA_CallPet() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_CallPet; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		
				var deserializeReturn = false;
				byte index;
				uint no;
				deserializeReturn = reader.Read(out index);
				deserializeReturn = reader.Read(out no);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				Logic.NFeature.NProperty.PetDeck.Slot slot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(index, out slot);
				Swift.Infra.Trace.Assert(null != slot);
				slot.petAgent = Logic.NFeature.NAgent.Static.Container.Search(no);
				Swift.Infra.Trace.Assert(null != slot.petAgent);

				Logic.Static.Entity.User.Property.Battler.OnChanged();

				Logic.NEvent.Static.GameItem.OnCallPet(index, slot.petAgent);
			}
		}

	}

}
