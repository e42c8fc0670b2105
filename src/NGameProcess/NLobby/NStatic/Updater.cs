/*
 * Updates the lobby scene each frame, with all its work in LateUpdate. While the delete-wait popup
 * is showing and a character is selected, LateUpdate rewrites the remaining deletion cooldown as
 * minutes and seconds.
 */
using System;

namespace NGameProcess.NLobby.NStatic
{
	#region Updater
	/// <summary>
	/// Lobby scene updater
	/// </summary>
	static class Updater
	{
		#region Static method
		/// <summary>
		/// 로비 씬을 갱신
		/// </summary>
		public static void Update()
		{
		}

		/// <summary>
		/// 로비 씬을 고정 틱 갱신
		/// </summary>
		public static void FixedUpdate()
		{
		}

		/// <summary>
		/// 로비 씬을 연기 갱신
		/// </summary>
		public static void LateUpdate()
		{
			if (NGameObject.NObject.Static.Instance.Lobby.LobbyPopup.Control.DeleteWaitPopup.activeInHierarchy 
				&& null != NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control.SelectedItem)
			{
				// The cooldown ends a configured number of seconds after the selected character's
				// creation time.
				DateTime targetCooltimeEndTime = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control.SelectedItem.CharacterData.createTime.AddSeconds(Logic.NConfig.Static.NLogic.Lobby.CharacterDeleteCooltimeSec);
				DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

				// Once the current time reaches or passes the end time, the text stays at zero.
				String remainText = "00:00";
				if (currentTime < targetCooltimeEndTime)
				{
					TimeSpan timeSpan = targetCooltimeEndTime - currentTime;
					// For example, 125.7 seconds left gives 125.7 / 60 → 2 and 125.7 % 60 = 5.7 →
					// 5, shown as "02:05". Minutes above 99 print with more digits.
					remainText = String.Format("{0:00}:{1:00}", (int)(timeSpan.TotalSeconds / 60), (int)(timeSpan.TotalSeconds % 60));
				}

				NGameObject.NObject.Static.Instance.Lobby.LobbyPopup.Control.WaitTimeText.SetText(remainText, false);
			}
		}

		#endregion
	}
	#endregion
}
