/*
 * On release, a sale-list row loads the cancel-listing popup into the shared Field slot and
 * records the row's auction item on the handle. When loading completes, the callback fills the
 * icon and name from that item's table entry. It gives the submit button a withdraw handler for
 * the item and pushes the cancel button on StackBackButton.
 */
namespace NGameProcess.NField.NHandler.NControl.NAuction.NSell
{
	/// <summary>
	/// A waiting listing of the sale list pressed: the cancel question opens for it; submitting it
	/// withdraws the listing.
	/// </summary>
	public class SelectSellRegestSlot : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			// The row is looked up from Temp upward through its parents; when no sale row is
			// found, nothing opens.
			NGameObject.NControl.NAuction.RegistSellItem row = UIBase.NComponent.Static.Instance.Temp.GetComponentInParent<NGameObject.NControl.NAuction.RegistSellItem>();
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A question already loading or open blocks a second one.
			if (row == null || row.AuctionItem == null || field.AuctionTradeCancelPopup != null)
				return;

			field.AuctionTradeCancelPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup>.Load(LoadComplete);
			// LoadComplete reads FocusItem from the handle, so FocusItem must be set on the handle
			// before the callback uses it.
			field.AuctionTradeCancelPopup.FocusItem = row.AuctionItem;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AuctionTradeCancelPopup);

			NGameObject.NControl.AuctionTradeCancelPopup control = objectControl.Control;
			control.Enable(true);
			// The cast must give a binary item flyweight, because its icon and language fields are
			// read without a null check.
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = objectControl.FocusItem.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.ItemIcon.SetSprite(flyweight.IconName);
			control.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
			control.SubmitButton.Handler = new SellItemWithDrawButton(objectControl.FocusItem);
			control.CancelButton.Handler = new NAuctionTradeCancelPopup.Close();
			NGameObject.NControl.StackBackButton.Push(control.CancelButton);
		}
	}
}
