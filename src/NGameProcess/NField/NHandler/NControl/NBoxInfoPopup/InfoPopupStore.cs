/*
 * Moves the item focused in the box info popup from the bag to storage. Release refuses items
 * without the Storage flag and sends items with no Normal part straight to storage with count 1.
 * For other items it loads the storage popup, and the load callback LoadComplete sets Store mode
 * and wires the number pad for entering how many to move. Nothing happens when no item is focused
 * or a storage popup is already open.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class InfoPopupStore : NBase.NObject.IHandler
	{
        //+ Construct
		public InfoPopupStore()
		{
            // Null Object
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null Object
		}
		public void OnLongDown()
		{
			// Null Object
		}
		public void OnHover()
		{
			// Null Object
		}
		public void OnUp()
		{
			NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.Item item = control.BoxInfoPopup.FocusItem;
            // No focused item means no target, so the press is ignored silently.
            if (item == null)
            {
                return;
            }
            if (!item.Base.Flyweight.Storage)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_ImpossibleItem");
                return;
            }
            // An item with no Normal part has no stack count to choose from, so one unit is moved
            // without the popup.
            if (item.Normal == null)
            {
                Logic.NPerform.NGame.NItem.CQ_MoveFromBagToStorage.Send(item, 1);
                return;
            }
            // Only one storage popup exists at a time; while one is open, the press does nothing.
            if (control.StoragePopup == null)
            {
                // Load returns the control, which is stored here and given the focused item.
                // LoadComplete reads both, so it relies on this assignment being done before it
                // runs.
                control.StoragePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(LoadComplete);
                control.StoragePopup.FocusItem = item;
            }
		}
        /// <summary>
        /// Load callback. It sets the freshly loaded storage popup to store mode, attaches a
        /// handler to every key of the transaction pad and registers back-key handling. It then
        /// sets the count limit, starting count and description text.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.StoragePopup objectControl)
        {
            NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            // Checks that the callback belongs to the popup recorded in OnUp, the object every
            // later line uses.
            Swift.Infra.Trace.Assert(object.ReferenceEquals(objectControl, control.StoragePopup));
            control.StoragePopup.SetType(NGameObject.NObject.NField.NControl.StoragePopup.EType.Store);
            control.StoragePopup.Control.Enable(true);
            control.StoragePopup.Control.ItemTransaction.gameObject.SetActive(true);
            // Delete and Max share the FunctionKey handler type and are told apart by EType;
            // Confirm and Cancel get their own handlers.
            control.StoragePopup.Control.ItemTransaction.DeleteButton.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.FunctionKey(NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.FunctionKey.EType.Delete);
            control.StoragePopup.Control.ItemTransaction.MaxButton.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.FunctionKey(NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.FunctionKey.EType.Max);
            control.StoragePopup.Control.ItemTransaction.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.Confirm();
            control.StoragePopup.Control.ItemTransaction.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.Cancel();
            // Each digit button gets a NumberKey that carries its digit as text.
            control.StoragePopup.Control.ItemTransaction.Number1Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("1");
            control.StoragePopup.Control.ItemTransaction.Number2Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("2");
            control.StoragePopup.Control.ItemTransaction.Number3Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("3");
            control.StoragePopup.Control.ItemTransaction.Number4Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("4");
            control.StoragePopup.Control.ItemTransaction.Number5Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("5");
            control.StoragePopup.Control.ItemTransaction.Number6Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("6");
            control.StoragePopup.Control.ItemTransaction.Number7Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("7");
            control.StoragePopup.Control.ItemTransaction.Number8Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("8");
            control.StoragePopup.Control.ItemTransaction.Number9Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("9");
            control.StoragePopup.Control.ItemTransaction.Number0Button.Handler = new NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction.NumberKey("0");
            // Back Key
            NGameObject.NControl.StackBackButton.Push(control.StoragePopup.Control.ItemTransaction.CancelButton);
            // Limit
            int limit;
            // The limit caps the count that can be entered. It is 1 for items without a Normal
            // part, otherwise the whole stack; for example, StackCount 25 allows up to 25.
            if (control.StoragePopup.FocusItem.Normal == null)
            {
                limit = 1;
            }
            else
            {
                limit = control.StoragePopup.FocusItem.Normal.StackCount;
            }
            control.StoragePopup.LimitTransactionCount = limit;
            // Count
            control.StoragePopup.Control.ItemTransaction.Count.SetText("0", false);
            // Description
            string lanCodeDescription = "StoragePopup_ItemTransaction_StoreDescription";
            // The description text comes from the language table by code.
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(lanCodeDescription);
            control.StoragePopup.Control.ItemTransaction.Description.SetText(description.Msg.Value, false);
        }
	}
}
