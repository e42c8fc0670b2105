/*
 * Provides a do-nothing IGameTransaction whose every method is empty. NEvent.Static installs it as
 * the initial GameTransaction, so bag, suit, storage, money, pet deck, mail and jewel deck
 * notifications are silently dropped until another handler replaces it.
 */
namespace Logic.NEvent
{
	using Logic.NFeature;

	public class DefaultTransactionHandler : IGameTransaction
	{
		public void OnInsertIntoBag(Item item)
		{
		}

		public void OnRemoveFromBag(Item item)
		{
		}

		public void OnInsertIntoSuit(Item item, byte slotOffset, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight beforSetItemVehicle)
		{
		}

		public void OnRemoveFromSuit(Item item, byte slotOffset, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight beforSetItemVehicle)
		{
		}

		public void OnInsertIntoStorage(Item item)
		{
		}

		public void OnRemoveFromStorage(Item item)
		{
		}

		/// <summary>
		/// The stack counts passed in are ignored and nothing is recorded, so a replacement handler
		/// cannot recover earlier changes from this object.
		/// </summary>
		public void OnStackItem(Item item, int addCount, int totalStackCount)
		{
		}

		public void OnUnstackItem(Item item, int decCount, int totalStackCount)
		{
		}

		public void OnStackStorageItem(Item item, int addCount)
		{
		}

		public void OnUnstackStorageItem(Item item, int decCount)
		{
		}

		public void OnSetMoney()
		{
		}

		public void OnSetGoldLeaf()
		{
		}

		public void OnSetCash()
		{
		}

		public void OnSetStorageMoney()
		{
		}

		public void OnInsertIntoPetDeck(Item item, byte offset)
		{
		}

		public void OnRemoveFromPetDeck(Item item, byte offset)
		{
		}

		public void OnInsertMail(long mailNo, long itemIndex, int itemCount, long money, int experience, int titleIndex, int messageIndex)
		{
		}

		public void OnRemoveMail(long mailNo)
		{
		}

		public void OnInsertIntoJewelDeck(Item item, byte page, byte offset)
		{
		}

		public void OnRemoveFromJewelDeck()
		{
		}

		public void OnSetCharacterCoin()
		{
		}
	}
}
