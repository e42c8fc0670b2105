namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Asks whether to start the system tutorial of a waypoint the player touched, naming its
	/// content. Field.SystemTutorialEntryPopup holds it; null means it is closed.
	/// </summary>
	public static class SystemTutorialEntryPopup
	{
		public static void Open(NGameObject.NObject.NField.SystemTutorial.Waypoint waypoint)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.SystemTutorialEntryPopup)
				return;

			field.SystemTutorialEntryPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemTutorialEntryPopup>.Load(LoadComplete);
			field.SystemTutorialEntryPopup.Waypoint = waypoint;
			field.SystemTutorialEntryPopup.Pending = false;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.SystemTutorialEntryPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.SystemTutorialEntryPopup);

			NGameObject.NControl.SystemTutorialEntryPopup control = objectControl.Control;
			string contentsName = objectControl.Waypoint.Subject.Flyweight.ContentsName.Value;
			control.DescText.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(contentsName));
			control.ConfirmButton.Handler = new NHandler.NControl.NSystemTutorialEntryPopup.Confirm();
			control.CancelButton.Handler = new NHandler.NControl.NSystemTutorialEntryPopup.Close();
			control.Enable(true);
		}

		/// <summary>
		/// The tutorial was accepted for a subject that waits for its content's window: the
		/// waypoint's content opens.
		/// </summary>
		public static void ConfirmEntryPoint(NGameObject.NObject.NField.SystemTutorial.Subject subject)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NObject.NField.SystemTutorial.Waypoint waypoint = field.SystemTutorialEntryPopup.Waypoint;
			Swift.Infra.Trace.Assert(subject == waypoint.Subject);
			SystemTutorial.ConfirmEntryPoint(waypoint);
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.SystemTutorialEntryPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemTutorialEntryPopup>.Unload(field.SystemTutorialEntryPopup);
			field.SystemTutorialEntryPopup = null;
		}
	}
}
