namespace NGameProcess.NLobby.NFunction
{
	/// <summary>
	/// The comeback user reward popup of the lobby.
	/// </summary>
	public static class ComebackUser
	{
		public static void Close()
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			if (null == lobby.ComebackUserRewardPpup) {
				return;
			}
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.ComebackUserRewardPopup>.Unload(lobby.ComebackUserRewardPpup);
			lobby.ComebackUserRewardPpup = null;
		}
	}
}
