namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo
{
	/// <summary>
	/// Cancel button of the buy dialog opened from the item popup: the dialog closes, unless the
	/// purchase effect is playing.
	/// </summary>
	public class Cancel_ItemPopup : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BuyItemInfo == null || field.BuyItemInfo.Control.EffectStart)
				return;

			field.BuyItemInfo.Control.Close();
		}
	}
}
