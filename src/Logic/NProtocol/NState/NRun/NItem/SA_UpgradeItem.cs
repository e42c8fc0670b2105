/*
 * Applies an equipment upgrade result. It reads the item serial, sealed flag, new upgrade count
 * and bind value, then finds the item among equipped slots and then the bag. It updates the item's
 * seal, bind and count, and its upgrade and cost table entries for that count. A trace line
 * records the level change, and a battler change is signaled for equipped items before the upgrade
 * event fires with the item and its previous entry.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_UpgradeItem : IPacket
	{
		public SA_UpgradeItem() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_UpgradeItem; } }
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
				ulong itemSerial;
				deserializeReturn = reader.Read(out itemSerial);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				
				bool isSealed;
				deserializeReturn = reader.Read(out isSealed);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				int count;
				deserializeReturn = reader.Read(out count);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				int bind;
				deserializeReturn = reader.Read(out bind);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				
				Logic.NFeature.Item item = null;
				var isEquipItem = false;
				Logic.NFeature.NProperty.Suit.Slot slot;
				if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(itemSerial, out slot))
				{
					isEquipItem = true;
					item = slot.Item;
				}
				if (null == item)
				{
					Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(itemSerial, out item);
				}
				Swift.Infra.Trace.Assert(null != item);
				 
				// before upgrade
				var beforeUpgradeDefaultFlyweight = item.Equip.DefaultFlyweight;
				
				item.Equip.IsSealed = isSealed;
				// The int from the packet is cast directly to EBind, so it must match that enum's
				// values.
				item.Base.Bind = (Logic.NFeature.NItem.Base.EBind)bind;

				Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight defaultFlyweight;
				// The new count is the key into the item's per-count upgrade table. A count with
				// no row triggers the assert.
				if (false == item.Equip.Flyweight.DefaultTree.TryGetValue(count, out defaultFlyweight))
				{
					Swift.Infra.Trace.Assert(false);
				}
				item.Equip.Count = count;
				item.Equip.DefaultFlyweight = defaultFlyweight;
				
				Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight upgradeCost;
				// The cost entry for the same count comes from the item's base table entry, so
				// both tables need a row for each count the server can send.
				if (false == item.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(count, out upgradeCost))
				{
					Swift.Infra.Trace.Assert(false);
				}
				item.Equip.CostFlyweight = upgradeCost;

				// The log shows levels before and after. For example, replacing a level 3 entry
				// with a level 4 entry logs lv3 -> lv4.
				Swift.Infra.Trace.Write(
					string.Format(
						"[Upgrade result] itemNo : {0}   Code: {1}  result : lv{2} -> lv{3}", 
						item.Base.ItemNo, item.Base.Flyweight.Code,
						beforeUpgradeDefaultFlyweight.Level,
						defaultFlyweight.Level
					)
				);

				if (isEquipItem)
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged();
				}
				
				Logic.NEvent.Static.GameItem.OnUpgradeItem(
					item, beforeUpgradeDefaultFlyweight
				);
			}
		}
	}
}
