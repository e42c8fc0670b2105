namespace NGameProcess.NField.NFunction.NUI
{
	/// <summary>
	/// What the main interface's side panels share.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// The buff and hot time toggles stand one under the other: the hot time toggle takes the
		/// buff toggle's place when the buff panel has nothing to show.
		/// </summary>
		public static void UpdateToggle(bool buffEnable, bool hotTimeEnable)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.MainInterface || null == field.MainInterface.Control)
				return;

			NGameObject.NControl.MainInterface control = field.MainInterface.Control;
			SetY(control.BuffPanel.ToggleButton.transform, NGameObject.NControl.MainInterface.PANEL_BUTTON_POSITION_Y_0);
			int hotTimeY = buffEnable ? NGameObject.NControl.MainInterface.PANEL_BUTTON_POSITION_Y_1 : NGameObject.NControl.MainInterface.PANEL_BUTTON_POSITION_Y_0;
			SetY(control.HotTimePanel.ToggleButton.transform, hotTimeY);
		}

		private static void SetY(UnityEngine.Transform transform, int y)
		{
			UnityEngine.Vector3 position = transform.localPosition;
			position.y = y;
			transform.localPosition = position;
		}
	}
}
