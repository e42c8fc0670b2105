namespace NGameProcess.NLobby.NFunction
{
	/// <summary>
	/// The comeback user event popup of the lobby; its background texture is released with it.
	/// </summary>
	public static class EventComebackUser
	{
		public static void Close()
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			NGameObject.NObject.NLobby.NControl.EventComebackUserPopup popup = lobby.EventComebackUserPopup;
			if (null == popup) {
				return;
			}
			if (null != popup.BackgroundImage) {
				NBase.NProcess.NPerform.Resource.Unload(popup.BackgroundImage);
				popup.BackgroundImage = null;
			}
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.EventComebackUserPopup>.Unload(popup);
			lobby.EventComebackUserPopup = null;
		}
	}
}
