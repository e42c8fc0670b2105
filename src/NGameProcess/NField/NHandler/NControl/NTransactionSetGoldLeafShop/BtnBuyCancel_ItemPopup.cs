namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop
{
	/// <summary>
	/// Cancel button of the gold leaf buy dialog: the dialog closes.
	/// </summary>
	public class BtnBuyCancel_ItemPopup : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.GoldLeafShopBuyPopup == null || null == field.GoldLeafShopBuyPopup.Control)
				return;

			field.GoldLeafShopBuyPopup.Control.BuyPopup.Close();
		}
	}
}
