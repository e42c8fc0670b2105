using UnityEngine;

namespace NGameObject.NControl.NUserList.NTab
{
	/// <summary>
	/// 정보셋팅화면
	/// </summary>	
	public class InfoSet : MonoBehaviour 
	{
		/// <summary>
		/// 파티초대버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnPartyInvite;
		/// <summary>
		/// 파티초대버튼 불가시
		/// </summary>
		public GameObject BtnPartyInviteDisableObject;
		/// <summary>
		/// 친구초대버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnFriendInvite;
		/// <summary>
		/// 친구초대버튼 불가시
		/// </summary>
		public GameObject BtnFriendInviteDisableObject;

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.gameObject.SetActive(true);
			
			// Opening this tab always resets both invite buttons to their disabled look.
			this.BtnPartyInvite.gameObject.SetActive(false);
			this.BtnPartyInviteDisableObject.SetActive(true);
			
			this.BtnFriendInvite.gameObject.SetActive(false);
			this.BtnFriendInviteDisableObject.SetActive(true);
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
