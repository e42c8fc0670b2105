namespace Logic.NProtocol.NState.NRun.NJoin
{
	/// <summary>
	/// The step kinds of an SN_Transaction packet; each step starts with its EType byte.
	/// </summary>
	internal class SN_TransactionContext
	{
		public enum EType : byte
		{
			Create,
			Destroy,
			Stack,
			Unstack,
			InsertIntoBag,
			RemoveFromBag,
			InsertIntoSuit,
			RemoveFromSuit,
			InsertIntoClipboard,
			RemoveFromClipboard,
			SetMoney,
			SetCash,
			AddExperience,
			InsertIntoStorage,
			RemoveFromStorage,
			SetStorageMoney,
			InsertIntoPetDeck,
			RemoveFromPetDeck,
			UnstackStorage,
			StackStorage,
			DestroyStorage,
			SetGoldLeaf,
			Period,
			InsertIntoJewelDeck,
			RemoveFromJewelDeck,
			CharacterCoin,
		}
	}
}
