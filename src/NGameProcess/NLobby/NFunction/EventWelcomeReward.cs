namespace NGameProcess.NLobby.NFunction
{
	/// <summary>
	/// The welcome reward event popup of the lobby: the left button claims the reward due for
	/// the event, the right one leaves it for later.
	/// </summary>
	public static class EventWelcomeReward
	{
		public static void ConfirmLeft(int eventIndex)
		{
			Logic.NTable.NFlyweight.NEvent.WelcomeReward.Flyweight.RewardElement reward = NGameProcess.NStatic.NFunction.WelcomeReward.GetReward();
			// Nothing is due (no event, or every reward taken): there is nothing to claim.
			if (null == reward) {
				Close();
				return;
			}
			Logic.NPerform.NGame.NOperate.QA_WelcomeReward.Send(eventIndex, reward.offset);
		}

		public static void ConfirmRight(int eventIndex)
		{
			Close();
		}

		/// <summary>
		/// The server granted the reward: the popup has done its part.
		/// </summary>
		public static void OnWelcomeReward(int rewardOffset)
		{
			Close();
		}

		public static void Close()
		{
			NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
			if (null == lobby.EventWelcomeRewardPopup) {
				return;
			}
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NLobby.NControl.EventWelcomeRewardPopup>.Unload(lobby.EventWelcomeRewardPopup);
			lobby.EventWelcomeRewardPopup = null;
		}
	}
}
