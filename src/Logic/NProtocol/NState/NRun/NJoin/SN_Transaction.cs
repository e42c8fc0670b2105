/*
 * Applies a server notification to the local user's bag, suit, storage, pet deck, jewel deck and
 * balances. The notification is a run of commands, each starting with a one-byte type code. The
 * constructor maps each type code to one stateless command object. Execute reads type bytes in
 * turn and dispatches each command with the shared reader and one Memento per packet. The Memento
 * carries the item in transit between commands, so order matters: a remove or Create command
 * captures an item, and a later insert, clipboard or destroy command releases it. Each command
 * must read exactly its own fields so the next type byte lines up, and the packet must end with no
 * item held.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NFeature.NItem;
using static Logic.NEvent.Static;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using Logic.NPerform.NLogic.NProcess;
namespace Logic.NProtocol.NState.NRun.NJoin
{
	internal class SN_Transaction : IPacket
	{
		//Command

		interface ICommand
		{
			/// <summary>
			/// Each implementation consumes its own fields from the reader and may take an item
			/// into the memento or leave one there.
			/// </summary>
			void Execute(Reader reader, Memento memento);
		}

		/// <summary>
		/// Per-packet scratch state with two single-item slots: the hand holds the item in transit
		/// between commands, and the clipboard parks an item while other commands run. The asserts
		/// keep each slot to at most one item.
		/// </summary>
		class Memento
		{
			public Memento()
			{
			}

			public void CaptureItem(Item item)
			{
				// Taking a new item while one is still held would drop it, so the hand must be
				// empty first.
				Trace.Assert(null == this.item);

				this.item = item;
			}

			public Item ReleaseItem()
			{
				Trace.Assert(!(null == item));

				Item ret = item;
				// Clearing the slot lets the next Create or remove command capture again, and lets
				// the end-of-packet check in Execute see an empty hand.
				item = null;

				return ret;
			}

			public void PutClipboard(Item item)
			{
				// This checks the hand slot, not the clipboard; in InsertIntoClipboard it holds
				// because ReleaseItem has just emptied the hand.
				Trace.Assert(null == this.item);

				clipboard = item;
			}

			public Item PopClipboard()
			{
				Trace.Assert(!(null == clipboard));

				Item ret = clipboard;
				clipboard = null;

				return ret;
			}

			/// <summary>
			/// Read-only peek used by Period and by the final check in Execute; it does not release
			/// the item.
			/// </summary>
			public Item Item
			{
				get{ return item; }
			}

			Item item;
			Item clipboard;
		}

		class Create : ICommand
		{
			public Create()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				// The item's fields are deserialized straight from the packet. IsNew stays set
				// until an insert into suit, storage or pet deck clears it; InsertIntoBag leaves
				// it as is.
				Item item = new Item(reader);
				item.IsNew = true;

				memento.CaptureItem(item);
			}
		}

		class Destroy : ICommand
		{
			public Destroy()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				// Only releases the held item so the memento is empty; no other local collection
				// is touched.
				Item item = memento.ReleaseItem();
			}
		}

		class DestroyStorage : ICommand
		{
			public DestroyStorage()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				// Like Destroy, this only empties the hand.
				Item item = memento.ReleaseItem();
			}
		}

		class InsertIntoClipboard : ICommand
		{
			public InsertIntoClipboard()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				// Moves the item from the hand to the clipboard, freeing the hand so a later
				// command in the same packet can capture another item.
				Item item = memento.ReleaseItem();
				memento.PutClipboard(item);
			}
		}

		class RemoveFromClipboard : ICommand
		{
			public RemoveFromClipboard()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				// Returns the parked item to the hand; the clipboard must hold an item and the
				// hand must be empty.
				Item item = memento.PopClipboard();
				memento.CaptureItem(item);
			}
		}

		class InsertIntoBag : ICommand
		{
			public InsertIntoBag()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				int  bindInt;
				// Wire order is the bind type as an int, then the owner number as a long.
				success = reader.Read(out bindInt);

				long OwnerNo;
				success = reader.Read(out OwnerNo);

				Trace.Assert(success == true);

				Item item = memento.ReleaseItem();
				item.Base.Bind = (Base.EBind) bindInt;
				item.Base.OwnerNo = OwnerNo;

				Logic.Static.Entity.User.Bag.Insert(item);

				// Update Sort.StackCount
				BinaryFlyweight flyweight = item.Base.Flyweight;
				Bag.Sort sort;
				// Sums the stack counts of all items sharing this flyweight and only ever lowers
				// the cached Sort.StackCount to that sum. With stacks of 5 and 3 the sum is 8, so
				// a cached 10 becomes 8 while a cached 6 stays 6.
				if(Logic.Static.Entity.User.Bag.SortTree.TryGetValue(flyweight, out sort))
				{
					int stackCount = 0;
					foreach(Item itemInSort in sort)
					{
						stackCount += Item.GetStackCount(itemInSort);
					}

					if(stackCount < sort.StackCount)
					{
						sort.StackCount = stackCount;
					}
				}

				// Raised after the bag and sort totals are updated, so listeners see the final
				// state.
				GameTransaction.OnInsertIntoBag(item);
			}
		}

		class RemoveFromBag : ICommand
		{
			public RemoveFromBag()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				Trace.Assert(success == true);

				// The item is taken out by its number and left in the hand. IsMoveFromSuit false
				// marks it as coming from the bag, the opposite of what RemoveFromSuit sets.
				Item item = Logic.Static.Entity.User.Bag.Remove(itemNo);
				item.Base.IsMoveFromSuit = false;
				memento.CaptureItem(item);

				GameTransaction.OnRemoveFromBag(item);
			}
		}

		class InsertIntoSuit : ICommand
		{
			public InsertIntoSuit()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				byte offset;
				// Wire order is the slot offset byte, then the bind int, then the owner number
				// long.
				success = reader.Read(out offset);

				int bindInt;
				success = reader.Read(out bindInt);

				long OwnerNo;
				success = reader.Read(out OwnerNo);

				Trace.Assert(success == true);

				Item item = memento.ReleaseItem();
				item.IsNew = false;
				item.Base.Bind = (Base.EBind)bindInt;
				item.Base.OwnerNo = OwnerNo;

				// The vehicle set item is sampled before the insert, so the event receives the
				// value from before the change.
				BinaryFlyweight userSetVehicle = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;
				Logic.Static.Entity.User.Property.Suit.Insert(item, offset);
				// Battler stats and the suit tree are refreshed before the event is raised.
				Logic.Static.Entity.User.Property.Battler.OnChanged();
				NPerform.NLogic.NProcess.Suit.SyncTree(Logic.Static.Entity.User.Property.Suit);
				GameTransaction.OnInsertIntoSuit(item, offset, userSetVehicle);
			}
		}

		class RemoveFromSuit : ICommand
		{
			public RemoveFromSuit()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				Trace.Assert(success == true);

				// Sampled before removal for the same reason as in InsertIntoSuit.
				BinaryFlyweight userSetVehicle = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;
				byte offset;
				// Remove reports through offset which slot the item occupied; that offset is
				// passed on to the event.
				Item item = Logic.Static.Entity.User.Property.Suit.Remove(itemNo, out offset);
				Trace.Assert(! (null == item));

				Logic.Static.Entity.User.Property.Battler.OnChanged();
				NPerform.NLogic.NProcess.Suit.SyncTree(Logic.Static.Entity.User.Property.Suit);

				item.Base.IsMoveFromSuit = true;
				memento.CaptureItem(item);

				GameTransaction.OnRemoveFromSuit(item, offset, userSetVehicle);
			}
		}

		class InsertIntoStorage : ICommand
		{
			public InsertIntoStorage()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				// Expects an item in hand from an earlier command such as RemoveFromBag, and
				// clears IsNew before storing it.
				Item item = memento.ReleaseItem();
				item.IsNew = false;

				Logic.Static.Entity.User.Storage.Insert(item);

				GameTransaction.OnInsertIntoStorage(item);
			}
		}

		class RemoveFromStorage : ICommand
		{
			public RemoveFromStorage()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				Trace.Assert(success == true);

				// Mirrors RemoveFromBag for storage, including clearing IsMoveFromSuit before the
				// item goes into the hand.
				Item item = Logic.Static.Entity.User.Storage.Remove(itemNo);
				item.Base.IsMoveFromSuit = false;
				memento.CaptureItem(item);

				GameTransaction.OnRemoveFromStorage(item);
			}
		}

		class Stack : ICommand
		{
			public Stack()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				int stackCount;
				success = reader.Read(out stackCount);

				int sortStackCount;
				// Both counts are absolute values from the server: the item's stack and the bag
				// sort total are overwritten, not adjusted.
				success = reader.Read(out sortStackCount);

				Trace.Assert(success == true);

				Item item = Logic.Static.Entity.User.Bag.GetItem(itemNo);
				item.Normal.StackCount = stackCount;
				Logic.Static.Entity.User.Bag.SortTree[item.Base.Flyweight].StackCount = sortStackCount;

				GameTransaction.OnStackItem(item, stackCount, sortStackCount);
			}
		}

		class Unstack : ICommand
		{
			public Unstack()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				int stackCount;
				success = reader.Read(out stackCount);

				int sortStackCount;
				success = reader.Read(out sortStackCount);

				Trace.Assert(success == true);

				Item item = Logic.Static.Entity.User.Bag.GetItem(itemNo);
				// Here stackCount is the amount removed, subtracted from the item, which must keep
				// at least one.
				item.Normal.StackCount -= stackCount;

				Trace.Assert(0 < item.Normal.StackCount);
				
				Bag.Sort sort;
				Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item.Base.Flyweight, out sort);
				// With several items under the flyweight, the sort total drops by the same amount;
				// with a single item it takes the server's total. For example, removing 3 from a
				// sort of two items totalling 10 leaves 7.
				if(1 < sort.ItemCount)
					sort.StackCount -= stackCount;
				else
					sort.StackCount = sortStackCount;
				
				Trace.Assert(0 < sort.StackCount);

				GameTransaction.OnUnstackItem(item, stackCount, sortStackCount);
			}
		}

		class StackStorage : ICommand
		{
			public StackStorage()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				int stackCount;
				success = reader.Read(out stackCount);

				Trace.Assert(success == true);

				Item item = Logic.Static.Entity.User.Storage.GetItem(itemNo);
				// Unlike bag Stack, this adds the received amount to both the item and the storage
				// sort total: adding 4 to an item of 6 in a sort of 10 gives 10 and 14.
				item.Normal.StackCount += stackCount;
				Logic.Static.Entity.User.Storage.SortTree[item.Base.Flyweight].StackCount += stackCount;

				GameTransaction.OnStackStorageItem(item, stackCount);
			}
		}

		class UnstackStorage : ICommand
		{
			public UnstackStorage()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				success = reader.Read(out itemNo);

				int  stackCount;
				success = reader.Read(out stackCount);

				Trace.Assert(success == true);

				Item item = Logic.Static.Entity.User.Storage.GetItem(itemNo);
				// Subtracts from both the item and the storage sort total, unlike bag Unstack, and
				// both must stay above zero.
				item.Normal.StackCount -= stackCount;

				Trace.Assert(0 < item.Normal.StackCount);

				Storage.Sort sort;
				Logic.Static.Entity.User.Storage.SortTree.TryGetValue(item.Base.Flyweight, out sort);
				sort.StackCount -= stackCount;

				Trace.Assert(0 < sort.StackCount);

				GameTransaction.OnUnstackStorageItem(item, stackCount);
			}
		}

		class SetMoney : ICommand
		{
			public SetMoney()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				long value;
				success = reader.Read(out value);

				Trace.Assert(success == true);

				// The received absolute value replaces the bag money.
				Logic.Static.Entity.User.Bag.Money = value;


				GameTransaction.OnSetMoney();
			}
		}

		class SetGoldLeaf : ICommand
		{
			public SetGoldLeaf()
			{
			}
			
			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;
				
				long value;
				success = reader.Read(out value);
				
				Trace.Assert(success == true);
				
				Logic.Static.Entity.User.Bag.GoldLeaf = value;
				
				
				GameTransaction.OnSetGoldLeaf();
			}
		}


		class SetCash : ICommand
		{
			public SetCash()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				long value;
				success = reader.Read(out value);
				
				Trace.Assert(success == true);

				// Cash is stored on the account, while money and gold leaf are on the user's bag.
				Logic.Static.Entity.Account.Cash = value;
				
				GameTransaction.OnSetCash();
			}
		}

		class SetStorageMoney : ICommand
		{
			public SetStorageMoney()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				long value;
				success = reader.Read(out value);

				Trace.Assert(success == true);

				Logic.Static.Entity.User.Storage.SetMoney(value);
                GameTransaction.OnSetStorageMoney();
			}
		}

		class AddExperience : ICommand
		{
			public AddExperience()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				uint value;
				// The value is read so the reader advances past it; no local state changes.
				success = reader.Read(out value);

				Trace.Assert(success == true);
			}
		}

		class InsertIntoPetDeck : ICommand
		{
			public InsertIntoPetDeck()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				byte offset;
				success = reader.Read(out offset);

				Trace.Assert(success == true);

				// The slot takes the held item, starts with no pet agent and zeroed buff indices,
				// and is keyed by offset in SlotTree.
				PetDeck.Slot slot = new PetDeck.Slot();
				slot.offset = offset;
				slot.item = memento.ReleaseItem();
				slot.item.IsNew = false;
                slot.petAgent = null;
            	slot.buffSkillIndex = 0;
            	slot.buffSetSkillIndex = 0;
            	slot.buffItemIndex = 0;

				// The item is registered for expiry tracking under the pet deck place before it is
				// added to the deck trees.
				NFeature.NExpirePeriod.Static.ExpirePeriod.Insert(NFeature.NExpirePeriod.ExpirePeriod.Place.PetDeck, slot.item);

				Logic.Static.Entity.User.PetDeck.SlotTree.Add(offset, slot);

				Logic.Static.Entity.User.PetDeck.InsertSetTree(slot.item);

				Logic.Static.Entity.User.Property.Battler.OnChanged();
				GameTransaction.OnInsertIntoPetDeck(slot.item, offset);
			}
		}

		class RemoveFromPetDeck : ICommand
		{
			public RemoveFromPetDeck()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				byte offset;
				success = reader.Read(out offset);

				Trace.Assert(success == true);

				PetDeck.Slot slot = null;
				// A slot must exist at the offset. It is removed from both SlotTree and the set
				// tree, and its item goes into the hand.
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(offset, out slot);
				Trace.Assert(! (null == slot));
				
				Logic.Static.Entity.User.PetDeck.SlotTree.Remove(offset);
				Logic.Static.Entity.User.PetDeck.RemoveSetTree(slot.item);

				memento.CaptureItem(slot.item);

				// Any removal from the pet deck turns the fever buff off.
				Logic.Static.Entity.User.PetDeck.EnableFeverBuff = false;
				
				Logic.Static.Entity.User.Property.Battler.OnChanged();
				GameTransaction.OnRemoveFromPetDeck(slot.item, offset);

				// Expiry tracking is dropped after the event, keyed by the item number.
				NFeature.NExpirePeriod.Static.ExpirePeriod.Remove(slot.item.Base.ItemNo);
			}
		}

		class Period : ICommand
		{
			public Period()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				ulong itemNo;
				// The item number is always read, but it is used only when no item is in hand.
				success = reader.Read(out itemNo);

				Trace.Assert(success == true);

				// Prefers the item in transit, such as one just created in this packet, and
				// otherwise looks it up in the bag.
				Item item = memento.Item;
				if(item == null)
				{
					item = Logic.Static.Entity.User.Bag.GetItem(itemNo);
				}
				// Period data follows the item number in the stream and is read by the item
				// itself.
				item.Period.Deserialize(reader);

				// Items whose period starts at first use are removed from expiry tracking and
				// registered again under the inventory place, so the new period takes effect.
				if(item.Base.Flyweight.ePeriodEnableType == NTable.NFlyweight.NItem.Item.PeriodEnableType.FirstUse)
				{
					NFeature.NExpirePeriod.Static.ExpirePeriod.Remove(item.Base.ItemNo);
					NFeature.NExpirePeriod.Static.ExpirePeriod.Insert(NFeature.NExpirePeriod.ExpirePeriod.Place.Inventory, item);
				}
			}
		}

		class InsertIntoJewelDeck : ICommand
		{
			public InsertIntoJewelDeck()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				byte node;
				success = reader.Read(out node);

				byte offset;
				success = reader.Read(out offset);

				Trace.Assert(success == true);

				Item item = memento.ReleaseItem();

				// Wire order is the node byte, then the offset byte; both are passed to the jewel
				// deck.
				Logic.Static.Entity.User.JewelDeck.Insert(node, offset, item);

				Logic.Static.Entity.User.Property.Battler.OnChanged();

				GameTransaction.OnInsertIntoJewelDeck(item, node, offset);
			}
		}

		class RemoveFromJewelDeck : ICommand
		{
			public RemoveFromJewelDeck()
			{
			}

			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;

				byte node;
				success = reader.Read(out node);

				byte offset;
				success = reader.Read(out offset);

				Trace.Assert(success == true);

				JewelDeck.Slot slot = null;
				slot = Logic.Static.Entity.User.JewelDeck.Remove(node, offset);
				// A slot must be returned, and its item goes into the hand.
				Trace.Assert(! (null == slot));

				memento.CaptureItem(slot.item);
				Logic.Static.Entity.User.Property.Battler.OnChanged();

				GameTransaction.OnRemoveFromJewelDeck();
			}
		}

		class CharacterCoin : ICommand
		{
			public CharacterCoin()
			{
			}
			
			public void Execute(Reader reader, Memento memento)
			{
				bool success = true;
				
				int  mainType;
				success = reader.Read(out mainType);

				long point;
				success = reader.Read(out point);
				
				Trace.Assert(success == true);

				// The int type is cast to the CharacterCoin type enum and inserted with the point
				// value.
				Logic.Static.Entity.User.CharacterCoin.Insert
					(   (NFeature.NProperty.CharacterCoin.EType)mainType
					,   point
					);

				Logic.Static.Entity.User.Property.Battler.OnChanged();

				GameTransaction.OnSetCharacterCoin();
			}
		}



		/// <summary>
		/// Maps each wire type byte to its command. It is filled once in the constructor, and
		/// Dictionary.Add throws if a type byte is registered twice.
		/// </summary>
		private Dictionary<byte, ICommand> tree = new Dictionary<byte, ICommand>();

		public SN_Transaction()
		{
			tree.Add((byte)SN_TransactionContext.EType.Create
				,   new Create()
				);
			tree.Add((byte)SN_TransactionContext.EType.Destroy
				,   new Destroy()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.Stack
				,   new Stack()
				);
			tree.Add((byte)SN_TransactionContext.EType.Unstack
				,   new Unstack()
				);							

			tree.Add((byte)SN_TransactionContext.EType.InsertIntoBag
				,   new InsertIntoBag()
				);
			tree.Add((byte)SN_TransactionContext.EType.RemoveFromBag
				,   new RemoveFromBag()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.InsertIntoSuit
				,   new InsertIntoSuit()
				);
			tree.Add((byte)SN_TransactionContext.EType.RemoveFromSuit
				,   new RemoveFromSuit()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.InsertIntoClipboard
				,   new InsertIntoClipboard()
				);
			tree.Add((byte)SN_TransactionContext.EType.RemoveFromClipboard
				,   new RemoveFromClipboard()
				);

			tree.Add((byte)SN_TransactionContext.EType.SetMoney
				,   new SetMoney()
				);
			tree.Add((byte)SN_TransactionContext.EType.SetCash
				,   new SetCash()
				);			
			tree.Add((byte)SN_TransactionContext.EType.AddExperience
				,   new AddExperience()
				);

			tree.Add((byte)SN_TransactionContext.EType.InsertIntoStorage
				,   new InsertIntoStorage()
				);
			tree.Add((byte)SN_TransactionContext.EType.RemoveFromStorage
				,   new RemoveFromStorage()
				);
			tree.Add((byte)SN_TransactionContext.EType.SetStorageMoney
				,   new SetStorageMoney()
				);

			tree.Add((byte)SN_TransactionContext.EType.InsertIntoPetDeck
				,	new InsertIntoPetDeck()
				);
			tree.Add((byte)SN_TransactionContext.EType.RemoveFromPetDeck
				,   new RemoveFromPetDeck()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.UnstackStorage
				,	new UnstackStorage()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.StackStorage
				,	new StackStorage()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.DestroyStorage
				,	new DestroyStorage()
				);

			tree.Add((byte)SN_TransactionContext.EType.SetGoldLeaf
               , new SetGoldLeaf()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.Period
				,   new Period()
				);
			
			tree.Add((byte)SN_TransactionContext.EType.InsertIntoJewelDeck
				,	new InsertIntoJewelDeck()
				);				
			tree.Add((byte)SN_TransactionContext.EType.RemoveFromJewelDeck
				,	new RemoveFromJewelDeck()
				);

            tree.Add((byte)SN_TransactionContext.EType.CharacterCoin
                , new CharacterCoin()
				);
		}

		public uint Code
		{
			get {return Logic.NProtocol.NCode.Game.Join.SN_Transaction; /*268,632,322*/ }
		}
		
		public void Execute(Reader reader)
		{
			// A fresh memento per packet keeps items from carrying over between packets.
			Memento memento = new Memento();
			while(true)
			{
				byte typeByte;
				// Running out of data is the normal end of the command list.
				if(!reader.Read(out typeByte))
				{
					break;
				}

				ICommand command;
				if(!tree.TryGetValue(typeByte, out command))
				{
					// An unknown type byte stops processing, since the length of its fields is not
					// known; commands already run stay applied.
					Trace.Fail("Wrong Transaction Type");
					return;
				}

				command.Execute(reader, memento);
			}
	
			// Every captured item must have been released by a later command, as in RemoveFromBag
			// followed by InsertIntoStorage.
			Trace.Assert(null == memento.Item);
		}
	}
}
