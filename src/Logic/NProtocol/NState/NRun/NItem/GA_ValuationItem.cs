/*
 * Two server reply handlers for item valuation: one marks an item as valued, the other applies a
 * re-rolled set of potential options and a grade. Both read a status first, and if it is not
 * successful they raise a failure event and stop. Each then reads an item serial and looks for the
 * item among the player's equipped suit slots, then in the bag. Each signals a battler change only
 * when the item was equipped, updates the item, and raises an event with it.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class QA_ValuationItem : IPacket
	{
		public QA_ValuationItem() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_ValuationItem; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			// The ack is built from the reader before any field is read, and the using block
			// disposes it on every exit, including the early return on failure.
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameItem.OnValuationFail();
					return;
				}

				var deserializeReturn = false;
				ulong itemSerial;
				deserializeReturn = reader.Read(out itemSerial);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				
				Logic.NFeature.Item item = null;
				var isEquipItem = false;
				Logic.NFeature.NProperty.Suit.Slot slot;
				// Equipped items are checked first. A hit sets isEquipItem, so the battler change
				// below is signaled only for gear being worn.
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
				
				if (isEquipItem)
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged();
				}

				// The valued flag is set before the event, so listeners see the updated item.
				item.Equip.SetValued(true);

				Logic.NEvent.Static.GameItem.OnValuation(item);
			}
		}
	}

	class QA_ValuationRetry : IPacket
	{
		public QA_ValuationRetry() {}
		
		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_ValuationRetry; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameItem.OnValuationRetryFail();
					return;
				}
				
				var deserializeReturn = false;
				ulong itemSerial;
				int grade;
				int optionCount;
				short optionKey;
				int optionValue;
				bool temp;
				
				// Options go into a map keyed by option key. A duplicate key makes Add throw, and
				// the empty catch swallows it, so the first value read for a key wins.
				var optionTree = new System.Collections.Generic.Dictionary<short, int>();
				deserializeReturn = reader.Read(out itemSerial);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				deserializeReturn = reader.Read(out grade);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				deserializeReturn = reader.Read(out optionCount);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				// optionCount drives the loop. A count of zero or less reads no pairs and leaves
				// the map empty.
				for(int iOption = 0; iOption < optionCount; ++iOption)
				{
					deserializeReturn = reader.Read(out optionKey);
					Swift.Infra.Trace.Assert(OK == deserializeReturn);
					deserializeReturn = reader.Read(out optionValue);
					Swift.Infra.Trace.Assert(OK == deserializeReturn);
					try {
						optionTree.Add(optionKey, optionValue);
					} catch {}
				}
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				deserializeReturn = reader.Read(out temp);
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
				
				if (isEquipItem)
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged();
				}

				// Temporary options are always cleared. When temp is true, the new options become
				// only the temporary set, and the stored options and grade stay as they were. When
				// temp is false, the stored options are replaced and the grade is set below.
				item.Equip.ClearTempPotentialOption();
				// TEMP
				if (temp)
				{
					foreach (var option in optionTree)
					{
						item.Equip.AddTempPotentialOption(option.Key, option.Value);
					}
				}
				else
				{
					item.Equip.ClearPotentialOption();
					foreach (var option in optionTree)
					{
						item.Equip.AddPotentialOption(option.Key, option.Value);
					}
				}
				var previousGrade = item.Equip.GetPotentialGrade();
				if (false == temp)
				{
					item.Equip.SetPotentialGrade(grade);
				}
				 
				// The packet's grade is cast to ushort to index the grade table. That entry goes
				// to the event whether or not the grade was applied to the item.
				var flyweightGrade =
					Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[(ushort)grade];
				
				Logic.NEvent.Static.GameItem.OnValuationRetry(item, flyweightGrade, temp);
			}
		}
	}
}
