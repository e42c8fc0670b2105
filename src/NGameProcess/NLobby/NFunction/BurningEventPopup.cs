namespace NGameProcess.NLobby.NFunction
{
	using Loader = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.BurningEventPopup>;

	/// <summary>
	/// The burning event popup of the lobby, opened as the event description (true) or as the
	/// choice of the character the event goes to (false).
	/// </summary>
	public static class BurningEventPopup
	{
		public static void Open(bool isDescPopup)
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			// Reopened in the other mode: the loaded popup is reused.
			if (null != lobby.BurningEventPopup) {
				lobby.BurningEventPopup.isDescPopup = isDescPopup;
				if (null != lobby.BurningEventPopup.Control) {
					lobby.BurningEventPopup.Control.Enable(true);
				}
				return;
			}
			lobby.BurningEventPopup = Loader.Load(LoadComplete);
			lobby.BurningEventPopup.isDescPopup = isDescPopup;
		}

		public static void Close()
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			if (null == lobby.BurningEventPopup) {
				return;
			}
			Loader.Unload(lobby.BurningEventPopup);
			lobby.BurningEventPopup = null;
		}

		private static void LoadComplete(NGameObject.NObject.NLobby.NControl.BurningEventPopup popup)
		{
			popup.Control.Enable(true);
		}
	}
}
