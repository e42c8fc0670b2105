/*
 * Opens the auto hunt popup once and, when its load completes, wires the start and close buttons
 * and locks the start button by comparing the player's level with the auto hunt menu's level from
 * the menu visibility table.
 */
namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The auto hunt popup; its start button stays locked below the auto hunt menu's level.
	/// </summary>
	public static class AutoPlayPopup
	{
		public static void Open()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A popup already held by the field means one is open or still loading, so no second
			// load starts.
			if (null != field.AutoPlayPopup)
				return;

			field.AutoPlayPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AutoPlayPopup>.Load(LoadComplete);
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.AutoPlayPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AutoPlayPopup);

			NGameObject.NControl.AutoPlayPopup control = objectControl.Control;
			control.SubmitButton.Handler = new NHandler.NControl.NAutoPlayPopup.Submit();
			control.CloseButton.Handler = new NHandler.NControl.NAutoPlayPopup.Close();

			string autoHuntMenuCode = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.AutoHunt.ToString();
			int autoHuntMenuLevel = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(autoHuntMenuCode).Level.Value;
			// The button unlocks once the player's level reaches the menu level: with a menu level
			// of 20, a level 19 player sees it locked and a level 20 player sees it unlocked.
			control.SubmitButton.SetState(autoHuntMenuLevel <= Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, true);
			control.Enable(true);
		}
	}
}
