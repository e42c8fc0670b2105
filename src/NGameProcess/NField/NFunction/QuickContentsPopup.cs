namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The list of contents to go to (dungeons, expedition). Field.QuickContentsPopup holds it;
	/// null means it is closed.
	/// </summary>
	public static class QuickContentsPopup
	{
		/// <summary>
		/// Marks a content as new, when the list is open.
		/// </summary>
		public static void SetNewMark(NGameObject.NControl.QuickContentsPopup.EContent content, bool isShow)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.QuickContentsPopup || null == field.QuickContentsPopup.Control)
				return;

			field.QuickContentsPopup.Control.SetNewMark(content, isShow);
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.QuickContentsPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuickContentsPopup>.Unload(field.QuickContentsPopup);
			field.QuickContentsPopup = null;
		}
	}
}
