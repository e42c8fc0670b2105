namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The quick shop list. Field.QuickShopPopup holds it; null means it is closed.
	/// </summary>
	public static class QuickShopPopup
	{
		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.QuickShopPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuickShopPopup>.Unload(field.QuickShopPopup);
			field.QuickShopPopup = null;
		}
	}
}
