/*
 * Friend-tab part of a user list row, showing a friend's channel and location when online, or a
 * dimmed row with the time since logout when offline. UserListItemSet.SelectItem hides all four
 * tabs and then calls Selected on the chosen one, which reactivates it. Connection is called with
 * the friend's state and fills both texts.
 */
using UnityEngine;

namespace NGameObject.NControl.NUserList.NUserListItemSet
{
	/// <summary>
	/// 친구탭
	/// </summary>	
	public class TabFriend : IUserListItemTab 
	{
		/// <summary>
		/// 그림자
		/// </summary>		
		public GameObject DisableSprite;
		/// <summary>
		/// 그림자
		/// </summary>		
		public GameObject DisableJop;
		/// <summary>
		/// 채널
		/// </summary>		
		public UIBase.NComponent.CUIText TextChannel;
		/// <summary>
		/// 위치
		/// </summary>		
		public UIBase.NComponent.CUIText TextPosition;

		/// <summary>
		/// 선택여부
		/// </summary>
		public override void Selected(bool selected)
		{
			this.gameObject.SetActive(true);
		}

		/// <summary>
		/// 접속여부
		/// </summary>
		/// <param name="connection">접속수행 여부</param>
		/// <param name="Channel">채널정보</param>
		/// <param name="TextPosition">위치정보</param>
		/// <param name="logoutTime">마지막 접속시간</param>
		public void Connection(bool connection, string Channel, string TextPosition, System.DateTime logoutTime)
		{
			if (connection) {
				this.DisableSprite.SetActive(false);
				this.DisableJop.SetActive(false);		
				this.TextChannel.SetText("[A45ABB]" + Channel, false);
				this.TextPosition.SetText("[868686]" + TextPosition, false);
			} else {
				// The default text is the seconds message with 0; it stays when logoutTime is not
				// earlier than the server's local time, or when the gap is under one second.
				string format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UserList_Friend_LogoutTime_Sec");
				string messageCount = string.Format(format, 0);
				System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
				if (currentTime > logoutTime) {
					System.TimeSpan gab = currentTime - logoutTime;
					// Picks the largest unit that reaches 1 and formats its fractional total; for
					// example, a 90-minute gap gives TotalDays 0.0625, then TotalHours 1.5, so the
					// hour message gets 1.5.
					if (1 <= gab.TotalDays) {
						format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UserList_Friend_LogoutTime_Day");
						messageCount = string.Format(format, gab.TotalDays);
					} else if (1 <= gab.TotalHours) {
						format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UserList_Friend_LogoutTime_Hour");
						messageCount = string.Format(format, gab.TotalHours);
					} else if (1 <= gab.TotalMinutes) {
						format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UserList_Friend_LogoutTime_Min");
						messageCount = string.Format(format, gab.TotalMinutes);
					} else if (1 <= gab.TotalSeconds) {
						format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UserList_Friend_LogoutTime_Sec");
						messageCount = string.Format(format, gab.TotalSeconds);
					}
				}
				// Offline rows show the shadow objects and replace the channel text with a marker.
				this.DisableSprite.SetActive(true);
				this.DisableJop.SetActive(true);
				this.TextChannel.SetText("[BEBEBE]X", false);
				this.TextPosition.SetText(messageCount, false);
			}	
		}
	}
}
