/*
 * Opens and closes the skip-tutorial question as one instance held on the shared Field object.
 * Open stores the loader's returned handle at once, so a second call returns early. The load
 * callback later wires the OK and cancel handlers and enables the control. Close unloads that same
 * handle and clears the slot.
 */
namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Asks whether the running system tutorial is skipped. Field.SystemTutorialSkipPopup holds
	/// it; null means it is closed.
	/// </summary>
	public static class SystemTutorialSkipPopup
	{
		public static void OpenSystemTutorialSkipPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.SystemTutorialSkipPopup)
				return;

			// The handle is stored before loading ends, and LoadComplete asserts that it receives
			// this same object.
			field.SystemTutorialSkipPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemTutorialSkipPopup>.Load(LoadComplete);
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.SystemTutorialSkipPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.SystemTutorialSkipPopup);

			NGameObject.NControl.SystemTutorialSkipPopup control = objectControl.Control;
			control.OkButton.Handler = new NHandler.NControl.NSystemTutorialSkipPopup.Confirm();
			control.CancelButton.Handler = new NHandler.NControl.NSystemTutorialSkipPopup.Cancel();
			control.Enable();
		}

		public static void CloseSystemTutorialSkipPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.SystemTutorialSkipPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemTutorialSkipPopup>.Unload(field.SystemTutorialSkipPopup);
			// Clearing the slot after unloading lets the null check in Open pass again on the next
			// call.
			field.SystemTutorialSkipPopup = null;
		}
	}
}
