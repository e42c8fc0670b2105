/*
 * Shows the guild tab's action panel when opened and hides it on close. Open reads the local
 * user's guild from the static user entity and then sets the party invite button and its disabled
 * object according to that lookup.
 */
using UnityEngine;

namespace NGameObject.NControl.NUserList.NTab
{
	/// <summary>
	/// 길드셋팅화면
	/// </summary>	
	public class GuildSet : MonoBehaviour 
	{
		/// <summary>
		/// 파티초대버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnPartyInvite;

		/// <summary>
		/// 파티초대불가버튼
		/// </summary>
		public GameObject BtnPartyInviteDisable;

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.gameObject.SetActive(true);

			Logic.NFeature.User user = Logic.Static.Entity.User;
			Logic.NFeature.Guild guild = user.Property.Guilder.Guild;

			if (null == guild) {
				this.BtnPartyInvite.gameObject.SetActive(false);
				this.BtnPartyInviteDisable.SetActive(true);
			} else {
				this.BtnPartyInvite.gameObject.SetActive(false);
				this.BtnPartyInviteDisable.SetActive(true);
			}
		}

		/// <summary>
		/// 닫기
		/// </summary>
		public void Close()
		{
			this.gameObject.SetActive(false);
		}
	}
}
