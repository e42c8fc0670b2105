/*
 * Opens and closes the lobby's blessing popup, keeping at most one in lobby.Blessing. Open stores
 * the loader's result at once, so a repeated call is skipped. LoadComplete wires the close button
 * once the popup is ready, and Close clears its item list before unloading the popup and
 * forgetting it.
 */
namespace NGameProcess.NLobby.NFunction
{
	using Loader = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.Blessing>;

	/// <summary>
	/// The blessing popup of the character select screen.
	/// </summary>
	public static class Blessing
	{
		public static void Open()
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			if (null != lobby.Blessing) {
				return;
			}
			lobby.Blessing = Loader.Load(LoadComplete);
		}

		public static void Close()
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			if (null == lobby.Blessing) {
				return;
			}
			lobby.Blessing.ListItemTree.Clear();
			Loader.Unload(lobby.Blessing);
			lobby.Blessing = null;
		}

		private static void LoadComplete(NGameObject.NObject.NLobby.NControl.Blessing popup)
		{
			popup.Control.CloseButton.Handler = new NGameProcess.NLobby.NHandler.NControl.NBlessing.Close();
			popup.Control.Enable(true);
		}
	}
}
