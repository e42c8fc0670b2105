/*
 * Handles release of the put-into-storage button in an item popup, mirroring the withdraw handler.
 * OnUp rejects items whose flyweight forbids storage, sends a one-unit bag-to-storage move for
 * items without Normal data, and otherwise loads a storage popup into the shared
 * Field.StoragePopup. LoadComplete sets that popup to Store mode with a numeric count keypad,
 * using FocusItem set just after Load returns.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStorage
{
	public class BtnStoragePutItem : NBase.NObject.IHandler
	{
		/// <summary>
		/// Popup data given at construction; OnUp reads its ItemFeature at release time.
		/// </summary>
		private NGameObject.NControl.NItemPopup.NData.Info info;
		
		public BtnStoragePutItem(NGameObject.NControl.NItemPopup.NData.Info info)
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
			
			// Unlike withdrawal there is no ownership or bind check; the Storage flag alone
			// decides.
			if (itemFeature.Base.Flyweight.Storage == false)
			{
				// 보관 불가능
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_ImpossibleItem");
				return;
			}
			
			if (itemFeature.Normal == null)
			{
				// Items without Normal data are stored as exactly one unit, with no count popup.
				Logic.NPerform.NGame.NItem.CQ_MoveFromBagToStorage.Send(itemFeature, 1);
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
			
			NGameObject.NObject.Static.Instance.Field.StoragePopup.SetType(NGameObject.NObject.NField.NControl.StoragePopup.EType.Store);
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
			
			// From OnUp the item has Normal data, so the limit is its stack count; a stack of 7
			// allows up to 7.
			field.StoragePopup.LimitTransactionCount =
				field.StoragePopup.FocusItem.Normal == null ?
				1 :
				field.StoragePopup.FocusItem.Normal.StackCount;
			
			field.StoragePopup.Control.ItemTransaction.Count.SetText("0");

			// Same layout as the withdraw popup; only the mode and this description code differ.
			string guideCode = "StoragePopup_ItemTransaction_StoreDescription";
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight guideFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(guideCode);

			field.StoragePopup.Control.ItemTransaction.Description.SetText(guideFlyweight.Msg.Value);
		}
	}
}
