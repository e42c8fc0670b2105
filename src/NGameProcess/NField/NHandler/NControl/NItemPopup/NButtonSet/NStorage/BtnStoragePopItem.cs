/*
 * Handles release of the withdraw-from-storage button in an item popup; the other IHandler
 * callbacks do nothing. OnUp checks that the item may leave storage, then either sends a one-unit
 * move to the bag or, for items with Normal data, loads a storage popup into the shared
 * Field.StoragePopup. LoadComplete then sets that popup up as a withdraw count picker with a
 * numeric keypad. FocusItem is assigned right after Load returns and is read later by
 * LoadComplete.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStorage
{
	public class BtnStoragePopItem : NBase.NObject.IHandler
	{
		/// <summary>
		/// Popup data given at construction; OnUp reads its ItemFeature at release time.
		/// </summary>
		private NGameObject.NControl.NItemPopup.NData.Info info;
		
		public BtnStoragePopItem(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
		}
		
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			Logic.NFeature.Item itemFeature = this.info.ItemFeature;
			if (itemFeature == null)
			{
				return;
			}
			
			// The character number is widened to long to match OwnerNo; both checks below reject
			// only items the current player does not own.
			bool isOwn = (long)Logic.Static.Entity.User.Property.Player.CharNo == itemFeature.Base.OwnerNo;
			// Example: an item with Trade false that the player owns passes, while the same item
			// owned by someone else stops here.
			if (itemFeature.Base.Flyweight.Trade == false && isOwn == false)
			{
				// 거래 불가능
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_ImpossibleTradeItem");
				return;
			}
			
			if (itemFeature.Base.IsBind && isOwn == false)
			{
				// 귀속되었으니 거래 불가능
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_BindItem");
				return;
			}
			
			// Items without Normal data are withdrawn as exactly one unit, with no count popup.
			if (itemFeature.Normal == null)
			{
				Logic.NPerform.NGame.NItem.CQ_MoveFromStorageToBag.Send(itemFeature, 1);
				return;
			}
			
			// 스크롤등 갯수가 여러게일 경우 심사숙고.
			if (field.StoragePopup != null)
			{
				// A popup already held in Field.StoragePopup makes this release a no-op, so only
				// one storage popup exists at a time.
				return;
			}
			
			field.StoragePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(LoadComplete);
			
			field.StoragePopup.FocusItem = itemFeature;
		}

		public void LoadComplete(NGameObject.NObject.NField.NControl.StoragePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The loaded control must be the same object that Load returned and OnUp stored in the
			// Field.
			Swift.Infra.Trace.Assert(objectControl == field.StoragePopup);
			
			NGameObject.NObject.Static.Instance.Field.StoragePopup.SetType(NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdraw);
			NGameObject.NObject.Static.Instance.Field.StoragePopup.Control.Enable(true);
			
			// 형태는 갯수 선택.
			NGameObject.NObject.Static.Instance.Field.StoragePopup.Control.ItemTransaction.gameObject.SetActive(true);
			
			field.StoragePopup.Control.ItemTransaction.DeleteButton.Handler = new NControl.NStoragePopup.NItemTransaction.FunctionKey(NControl.NStoragePopup.NItemTransaction.FunctionKey.EType.Delete);

			field.StoragePopup.Control.ItemTransaction.MaxButton.Handler = new NControl.NStoragePopup.NItemTransaction.FunctionKey(NControl.NStoragePopup.NItemTransaction.FunctionKey.EType.Max);

			field.StoragePopup.Control.ItemTransaction.ConfirmButton.Handler = new NControl.NStoragePopup.NItemTransaction.Confirm();
			field.StoragePopup.Control.ItemTransaction.CancelButton.Handler = new NControl.NStoragePopup.NItemTransaction.Cancel();

			field.StoragePopup.Control.ItemTransaction.Number1Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("1");
			field.StoragePopup.Control.ItemTransaction.Number2Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("2");
			field.StoragePopup.Control.ItemTransaction.Number3Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("3");
			field.StoragePopup.Control.ItemTransaction.Number4Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("4");
			field.StoragePopup.Control.ItemTransaction.Number5Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("5");
			field.StoragePopup.Control.ItemTransaction.Number6Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("6");
			field.StoragePopup.Control.ItemTransaction.Number7Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("7");
			field.StoragePopup.Control.ItemTransaction.Number8Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("8");
			field.StoragePopup.Control.ItemTransaction.Number9Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("9");
			field.StoragePopup.Control.ItemTransaction.Number0Button.Handler = new NControl.NStoragePopup.NItemTransaction.NumberKey("0");

			// The Cancel button goes onto the back-button stack alongside the handlers wired
			// above.
			NGameObject.NControl.StackBackButton.Push(field.StoragePopup.Control.ItemTransaction.CancelButton);

			// When reached from OnUp, FocusItem has Normal data, so the limit is its stack count;
			// a stack of 20 allows up to 20. The fallback of 1 matches the single-unit direct
			// send.
			field.StoragePopup.LimitTransactionCount =
				field.StoragePopup.FocusItem.Normal == null ?
				1 :
				field.StoragePopup.FocusItem.Normal.StackCount;
			
			// The count display starts at 0 before any key is pressed.
			field.StoragePopup.Control.ItemTransaction.Count.SetText("0");

			// The guide text is fetched from the language table by code, so only the code differs
			// between withdraw and store.
			string guideCode = "StoragePopup_ItemTransaction_WithdrawDescription";
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight guideFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(guideCode);

			field.StoragePopup.Control.ItemTransaction.Description.SetText(guideFlyweight.Msg.Value);
		}
	}
}
