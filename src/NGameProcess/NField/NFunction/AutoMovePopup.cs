namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The notice shown while the character moves by itself (to a quest target, or elsewhere when
	/// no task is given). Field.AutoMovePopup holds it; null means it is closed.
	/// </summary>
	public static class AutoMovePopup
	{
		/// <summary>
		/// Only one notice at a time; a second open keeps the first.
		/// </summary>
		public static void Open(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questTask)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.AutoMovePopup)
				return;

			field.AutoMovePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AutoMovePopup>.Load(LoadComplete);
			field.AutoMovePopup.QuestTask = questTask;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.AutoMovePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AutoMovePopup);

			// The notice does not dim the field behind it.
			objectControl.Control.Enable(false);
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.AutoMovePopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AutoMovePopup>.Unload(field.AutoMovePopup);
			field.AutoMovePopup = null;
		}
	}
}
