using UnityEngine;

namespace NGameObject.NControl.NUserList.NTab
{
	/// <summary>
	/// 친구셋팅화면
	/// </summary>	
	public class FriendSet : MonoBehaviour 
	{
		/// <summary>
		/// 파티초대버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnPartyInvite;

		/// <summary>
		/// 파티초대버튼불가오브젝트
		/// </summary>
		public GameObject BtnPartyInviteDisableObject;

		/// <summary>
		/// 친구삭제버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnFriendDelete;

		/// <summary>
		/// 친구삭제버튼불가오브젝트
		/// </summary>
		public GameObject BtnFriendDeleteDisableObject;

		/// <summary>
		/// 귓속말버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnFriendFollow;

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.gameObject.SetActive(true);

			// Every time this tab opens, party invite and friend delete start out showing their
			// disabled objects and follow starts visible. Any enabling must happen after Open
			// returns.
			this.BtnPartyInvite.gameObject.SetActive(false);
			this.BtnPartyInviteDisableObject.SetActive(true);

			this.BtnFriendDelete.gameObject.SetActive(false);
			this.BtnFriendDeleteDisableObject.SetActive(true);

			this.BtnFriendFollow.gameObject.SetActive(true);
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
