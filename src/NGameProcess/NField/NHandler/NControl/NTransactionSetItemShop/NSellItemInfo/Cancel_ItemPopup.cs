namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo
{
	/// <summary>
	/// Cancel and close buttons of the sell dialog: the dialog closes, unless the sell effect is
	/// playing.
	/// </summary>
	public class Cancel_ItemPopup : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.SellItemInfo == null || field.SellItemInfo.Control.EffectStart)
				return;

			field.SellItemInfo.Control.Close();
		}
	}
}
