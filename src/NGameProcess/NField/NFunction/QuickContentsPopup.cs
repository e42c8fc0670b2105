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

		/// <summary>
		/// Opens the list from the menu; the dojo's slot keeps whether its weekly reward can be
		/// received, which its handler reads from the pressed button's key.
		/// </summary>
		public static void Open(bool isPossibleReceiveReward)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.QuickContentsPopup)
				return;

			field.QuickContentsPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuickContentsPopup>.Load(LoadComplete);
			field.QuickContentsPopup.IsPossibleReceiveReward = isPossibleReceiveReward;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.QuickContentsPopup objectControl)
		{
			NUI.Menu.Disable(true);
			NGameObject.NControl.QuickContentsPopup control = objectControl.Control;
			control.BtnClose.Handler = new NHandler.NControl.NQuickContentsPopup.Close();
			control.ExpeditionSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.Expedition();
			control.MiniDungeonSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.MiniDungeon();
			control.EliteDungeonSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.EliteDungeon();
			control.NetPyramidSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.NetPyramid();
			control.MulungDojoSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.MulungDojo();
			control.MulungDojoSlot.Button.SetReturnKey(objectControl.IsPossibleReceiveReward);
			control.DailyDungeonSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.DailyDungeon();
			control.StarForceFieldSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.StarForceField();
			control.QuestDungeonSlot.Button.Handler = new NHandler.NControl.NQuickContentsPopup.QuestDungeon();
			control.Enable(true);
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
