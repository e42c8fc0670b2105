/*
 * Applies a storage expansion reply. The server sends the index of the new storage table entry.
 * That entry replaces the user's storage entry, and its expanded-slot value becomes the bonus
 * size.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_ExpandStorage : IPacket
	{
		public SA_ExpandStorage() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_ExpandStorage; } }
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
				ushort flyweightIndex;
				deserializeReturn = reader.Read(out flyweightIndex);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				var flyweight =
					Logic.NTable.NFlyweight.NStorage.Storage.Static.Instance.Container.SearchIndex(flyweightIndex);
				Swift.Infra.Trace.Assert(null != flyweight);
				
				// The previous entry is kept before replacement so the event can report both the
				// old and the new storage entry.
				var oldFlyweight = Logic.Static.Entity.User.Storage.Flyweight;
				Logic.Static.Entity.User.Storage.SetFlyweight(flyweight);
				// ExpandedSlot.Value is narrowed to ushort for the bonus size.
				Logic.Static.Entity.User.Storage.SetBonusSize(
					(ushort)flyweight.ExpandedSlot.Value
				);
				
				Logic.NEvent.Static.GameItem.OnExpandStorage(
					oldFlyweight, flyweight
				);
			}
		}
	}
}
