/*
 * Sets one quick slot from the server reply. It reads a slot index and an item table index,
 * resolves the index to an item table entry, stores that entry in the quick slot map, and raises
 * the world event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_SetQuickSlot : IPacket
	{
		public SA_SetQuickSlot() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_SetQuickSlot; } }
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
				ushort flyweightIndex;
				deserializeReturn = reader.Read(out index);
				deserializeReturn = reader.Read(out flyweightIndex);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				var flyweight =
					Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(flyweightIndex);
				Swift.Infra.Trace.Assert(null != flyweight);

				// Remove followed by Add replaces any existing entry. Add alone would throw when
				// the slot already holds an item, and Remove on an empty slot does nothing.
				Logic.Static.Entity.User.QuickSlot.ItemTree.Remove(index);
				Logic.Static.Entity.User.QuickSlot.ItemTree.Add(index, flyweight);

				Logic.NEvent.Static.GameWorld.OnChangeItemQuickSlot(
					index, flyweight
				);
			}
		}
	}

}
