namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// 점검 안내 팝업. Field.MaintenancePopup holds it; null means it is closed.
	/// </summary>
	public static class MaintenancePopup
	{
		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.MaintenancePopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MaintenancePopup>.Unload(field.MaintenancePopup);
			field.MaintenancePopup = null;
		}
	}
}
