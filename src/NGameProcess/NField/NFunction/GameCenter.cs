namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The game platform (Google game center) connection shown in the option window.
	/// </summary>
	public static class GameCenter
	{
		/// <summary>
		/// Shows the platform's current connection.
		/// </summary>
		public static void Update()
		{
			UpdateConnection(global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.ToyListener.IsGamePlatformConnected());
		}

		/// <summary>
		/// Shows the connected or the disconnected button of the open option window.
		/// </summary>
		public static void UpdateConnection(bool connected)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.NewOption || null == field.NewOption.Control)
				return;

			NGameObject.NControl.NNewOption.Info info = field.NewOption.Control.Info;
			info.GoogleGameCenter.SetActive(true);
			info.BtnGoogleGameCenterConnected.gameObject.SetActive(connected);
			info.BtnGoogleGameCenterDisconnected.gameObject.SetActive(!connected);
		}
	}
}
