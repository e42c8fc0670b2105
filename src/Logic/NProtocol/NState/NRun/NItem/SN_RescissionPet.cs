/*
 * Clears the pet agent from a pet deck slot on a server notice that has no status prefix. An
 * unknown slot index returns without a change. Otherwise the old agent is kept so the event can
 * report which pet left, and a battler change is signaled.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SN_RescissionPet : IPacket
	{
		public SN_RescissionPet() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_RescissionPet; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			var deserializeReturn = false;
			byte index;
			deserializeReturn = reader.Read(out index);
			Swift.Infra.Trace.Assert(OK == deserializeReturn);

			Logic.NFeature.NProperty.PetDeck.Slot slot = null;
			Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(index, out slot);
			if (null == slot)
			{
				return;
			}
			var oldAgent = slot.petAgent;
			slot.petAgent = null;

			Logic.Static.Entity.User.Property.Battler.OnChanged();
			Logic.NEvent.Static.GameItem.OnRescissionPet(index, oldAgent);
		}
	}
}
