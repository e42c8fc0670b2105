/*
 * Withdraws the item focused in the item info popup from storage once the player releases the
 * button. OnUp checks trade and bind rules against the player's character number. An item without
 * a Normal part is moved to the bag as a single unit straight away. Any other item loads a
 * StoragePopup and records the focused item on it. Either LoadComplete overload then puts that
 * popup into withdraw mode, wires its keypad, and caps the count at the item's stack size. Both
 * callbacks read field.StoragePopup and its FocusItem, so OnUp must assign them before the load
 * finishes.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;
	using NBase;
	using NBase.NObject;
	using NGameObject;
	using NGameObject.NControl;
	using NGameObject.NObject;
	using NGameObject.NObject.NField;
	using NGameObject.NObject.NField.NControl;
	using NGameObject.NResource;
	using NGameObject.NResource.NUI;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction;
	using Swift.Infra;
	using UIBase;
    using UnityEngine;
    using Static = NGameObject.NObject.Static;

    public class Withdraw : IHandler
    {
		public Withdraw()
		{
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
			Field field = Static.Instance.Field;
			// Nothing happens when no item is focused, so the checks below can dereference
			// focusItem.
			Item focusItem = field.ItemInfoPopup.FocusItem;
			if (focusItem == null)
			{
				return;
			}
			// The player's CharNo is widened to long so it can be compared with the item's
			// OwnerNo.
			bool isOwner = (long)Logic.Static.Entity.User.Property.Player.CharNo == focusItem.Base.OwnerNo;
			// An item whose flyweight forbids trading can only be withdrawn by its owner; anyone
			// else gets the impossible-trade message.
			if (!focusItem.Base.Flyweight.Trade && !isOwner)
			{
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_ImpossibleTradeItem");
				return;
			}
			// A bound item passes only for its owner. For example, a tradeable bound item owned by
			// someone else skips the check above, fails here, and reaches the bind message at the
			// end.
			if (!focusItem.Base.IsBind || isOwner)
			{
				// With no Normal part there is no count to choose, so exactly one unit is
				// requested and no popup opens.
				if (focusItem.Normal == null)
				{
					CQ_MoveFromStorageToBag.Send(focusItem, 1);
				}
				else
				{
					// An existing storage popup blocks a second load, so only one can be open at a
					// time.
					if (field.StoragePopup != null)
					{
						return;
					}
					field.StoragePopup = Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(new Loader<NGameObject.NObject.NField.NControl.StoragePopup>.LoadSuccess(this.LoadComplete));
					// FocusItem is set on the returned popup because LoadComplete reads
					// FocusItem.Normal to size the transaction.
					field.StoragePopup.FocusItem = focusItem;
				}
				return;
			}
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_BindItem");
		}

		/// <summary>
		/// Callback for the typed loader. It expects field.StoragePopup to be the object that was
		/// just loaded, and it configures that popup for withdrawal.
		/// </summary>
		public void LoadComplete(NGameObject.NObject.NField.NControl.StoragePopup objectControl)
		{
			Field field = Static.Instance.Field;
			Trace.Assert(objectControl == field.StoragePopup);
			Static.Instance.Field.StoragePopup.SetType(NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdraw);
			Static.Instance.Field.StoragePopup.Control.Enable(true);
			Static.Instance.Field.StoragePopup.Control.ItemTransaction.gameObject.SetActive(true);
			field.StoragePopup.Control.ItemTransaction.DeleteButton.Handler = new FunctionKey(FunctionKey.EType.Delete);
			field.StoragePopup.Control.ItemTransaction.MaxButton.Handler = new FunctionKey(FunctionKey.EType.Max);
			field.StoragePopup.Control.ItemTransaction.ConfirmButton.Handler = new NControl.NStoragePopup.NItemTransaction.Confirm();
			field.StoragePopup.Control.ItemTransaction.CancelButton.Handler = new NControl.NStoragePopup.NItemTransaction.Cancel();
			field.StoragePopup.Control.ItemTransaction.Number1Button.Handler = new NumberKey("1");
			field.StoragePopup.Control.ItemTransaction.Number2Button.Handler = new NumberKey("2");
			field.StoragePopup.Control.ItemTransaction.Number3Button.Handler = new NumberKey("3");
			field.StoragePopup.Control.ItemTransaction.Number4Button.Handler = new NumberKey("4");
			field.StoragePopup.Control.ItemTransaction.Number5Button.Handler = new NumberKey("5");
			field.StoragePopup.Control.ItemTransaction.Number6Button.Handler = new NumberKey("6");
			field.StoragePopup.Control.ItemTransaction.Number7Button.Handler = new NumberKey("7");
			field.StoragePopup.Control.ItemTransaction.Number8Button.Handler = new NumberKey("8");
			field.StoragePopup.Control.ItemTransaction.Number9Button.Handler = new NumberKey("9");
			field.StoragePopup.Control.ItemTransaction.Number0Button.Handler = new NumberKey("0");
			// The cancel button is pushed on the back-button stack, so a back press acts as
			// Cancel.
			StackBackButton.Push(field.StoragePopup.Control.ItemTransaction.CancelButton);
			int limitCount;
			// The limit is the stack count, or 1 when there is no Normal part. For example, a
			// stack of 20 gives LimitTransactionCount 20.
			if (field.StoragePopup.FocusItem.Normal == null)
			{
				limitCount = 1;
			}
			else
			{
				limitCount = field.StoragePopup.FocusItem.Normal.StackCount;
			}
			field.StoragePopup.LimitTransactionCount = limitCount;
			// The entered count starts at "0", and the number keys build it up from there.
			field.StoragePopup.Control.ItemTransaction.Count.SetText("0", false);
			string key = "StoragePopup_ItemTransaction_WithdrawDescription";
			// The description is looked up by its language code, and Msg.Value is shown without a
			// null check on the search result.
			Language.BinaryFlyweight flyweight = Language.Static.Instance.Container.SearchCode(key);
			field.StoragePopup.Control.ItemTransaction.Description.SetText(flyweight.Msg.Value, false);
		}

		/// <summary>
		/// Callback for the untyped loader. It does the same setup as the typed overload, adds the
		/// font pass, and does not push the cancel button on the back-button stack.
		/// </summary>
		public void LoadComplete(UnityEngine.Object obj, IContext context)
		{
			Field field = Static.Instance.Field;
			// LoadCompleteUI runs first, because every later line goes through field.StoragePopup.
			field.LoadCompleteUI(obj, context);
			Static.Instance.Field.StoragePopup.SetType(NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdraw);
			Static.Instance.Field.StoragePopup.Control.Enable(true);
			Static.Instance.Field.StoragePopup.Control.ItemTransaction.gameObject.SetActive(true);
			field.StoragePopup.Control.ItemTransaction.DeleteButton.Handler = new FunctionKey(FunctionKey.EType.Delete);
			field.StoragePopup.Control.ItemTransaction.MaxButton.Handler = new FunctionKey(FunctionKey.EType.Max);
			field.StoragePopup.Control.ItemTransaction.ConfirmButton.Handler = new NControl.NStoragePopup.NItemTransaction.Confirm();
			field.StoragePopup.Control.ItemTransaction.CancelButton.Handler = new NControl.NStoragePopup.NItemTransaction.Cancel();
			field.StoragePopup.Control.ItemTransaction.Number1Button.Handler = new NumberKey("1");
			field.StoragePopup.Control.ItemTransaction.Number2Button.Handler = new NumberKey("2");
			field.StoragePopup.Control.ItemTransaction.Number3Button.Handler = new NumberKey("3");
			field.StoragePopup.Control.ItemTransaction.Number4Button.Handler = new NumberKey("4");
			field.StoragePopup.Control.ItemTransaction.Number5Button.Handler = new NumberKey("5");
			field.StoragePopup.Control.ItemTransaction.Number6Button.Handler = new NumberKey("6");
			field.StoragePopup.Control.ItemTransaction.Number7Button.Handler = new NumberKey("7");
			field.StoragePopup.Control.ItemTransaction.Number8Button.Handler = new NumberKey("8");
			field.StoragePopup.Control.ItemTransaction.Number9Button.Handler = new NumberKey("9");
			field.StoragePopup.Control.ItemTransaction.Number0Button.Handler = new NumberKey("0");
			int limitCount;
			if (field.StoragePopup.FocusItem.Normal == null)
			{
				limitCount = 1;
			}
			else
			{
				limitCount = field.StoragePopup.FocusItem.Normal.StackCount;
			}
			field.StoragePopup.LimitTransactionCount = limitCount;
			field.StoragePopup.Control.ItemTransaction.Count.SetText("0", false);
			string key = "StoragePopup_ItemTransaction_WithdrawDescription";
			Language.BinaryFlyweight flyweight = Language.Static.Instance.Container.SearchCode(key);
			field.StoragePopup.Control.ItemTransaction.Description.SetText(flyweight.Msg.Value, false);
            // Fonts are applied last, after the count and description texts are set.
            NControl.Common.SetFont(field.StoragePopup.Control);
		}
	}
}
