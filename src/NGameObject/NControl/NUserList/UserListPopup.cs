/*
 * Routes open and close requests for the user list's popups by popup type. Each enum value maps to
 * one popup field, except the two party-leader-follow values, which reuse the friend follow and
 * follow-confirm popups opened in their Party mode. Open forwards the name only to popups that
 * take one. AllClose hides all eleven popups that Open and Close address, and UserListSet.Close
 * relies on it to clear them together.
 */
using UnityEngine;

namespace NGameObject.NControl.NUserList
{
	/// <summary>
	/// 유저 리스트 팝업
	/// </summary>	
	public class UserListPopup : MonoBehaviour 
	{
		/// <summary>
		/// 팝업 타입
		/// </summary>
		public enum EPopupType : int
		{
			/// <summary>
			/// Open and Close have a case for each value; adding a value needs a case in both, or
			/// that popup will neither open nor close.
			/// </summary>
			PartyInvite	= 0,
			PartyChangeLeader,
			PartyKick,
			PartyLeave,
			FriendInvite,
			FriendDelete,
			FriendFollow,
			FriendFollowConfirm,
			UserSearch,
			UserSearchFail,
			UserSearchSuccess,
			PartyLeaderFollow,
			PartyLeaderFollowConfirm
		}

		/// <summary>
		/// Scene references to each popup; every one that Open or Close reaches must be assigned,
		/// because the calls are made directly on the field.
		/// </summary>
		public NPopup.PartyInvite PartyInvite;
		public NPopup.PartyChangeLeader PartyChangeLeader;
		public NPopup.PartyKick PartyKick;
		public NPopup.PartyLeave PartyLeave;
		public NPopup.FriendInvite FriendInvite;
		public NPopup.FriendDelete FriendDelete;
		public NPopup.FriendFollow FriendFollow;
		public NPopup.FriendFollowConfirm FriendFollowConfirm;
		public NPopup.FriendFollowHelp FriendFollowHelp;
		public NPopup.UserSearch UserSearch;
		public NPopup.UserSearchFail UserSearchFail;
		public NPopup.UserSearchSuccess UserSearchSuccess;

		/// <summary>
		/// 열기
		/// </summary>
		/// <param name="ePopupType">팝업타입</param>
		public void Open(EPopupType ePopupType, string name)
		{
			switch(ePopupType)
			{
				case EPopupType.PartyInvite:
				// The name goes to popups that display a target user; the leave, follow, confirm
				// and search popups open without it.
				this.PartyInvite.Open(name);
				break;
				case EPopupType.PartyChangeLeader:
				this.PartyChangeLeader.Open(name);
				break;
				case EPopupType.PartyKick:
				this.PartyKick.Open(name);
				break;
				case EPopupType.PartyLeave:
				this.PartyLeave.Open();
				break;
				case EPopupType.FriendInvite:
				this.FriendInvite.Open(name);
				break;
				case EPopupType.FriendDelete:
				this.FriendDelete.Open(name);
				break;
				case EPopupType.FriendFollow:
				this.FriendFollow.Open();
				break;
				case EPopupType.FriendFollowConfirm:
				this.FriendFollowConfirm.Open();
				break;
				case EPopupType.UserSearch:
				// UserSearch.Open clears the typed nickname and pushes its cancel button onto the
				// back-button stack, so each Open adds one push.
				this.UserSearch.Open();
				break;
				case EPopupType.UserSearchFail:
				this.UserSearchFail.Open();
				break;
				case EPopupType.UserSearchSuccess:
				this.UserSearchSuccess.Open();
				break;
				case EPopupType.PartyLeaderFollow:
				// Party leader follow shares the friend follow popup, passing the Party type to
				// switch its mode.
				this.FriendFollow.Open(NUserList.NPopup.FriendFollow.EType.Party);
				break;
				case EPopupType.PartyLeaderFollowConfirm:
				this.FriendFollowConfirm.Open(NUserList.NPopup.FriendFollow.EType.Party);
				break;
			}
		}

		/// <summary>
		/// 닫기
		/// </summary>
		/// <param name="ePopupType">팝업타입</param>
		public void Close(EPopupType ePopupType)
		{
			switch(ePopupType)
			{
				case EPopupType.PartyInvite:
				this.PartyInvite.Close();
				break;
				case EPopupType.PartyChangeLeader:
				this.PartyChangeLeader.Close();
				break;
				case EPopupType.PartyKick:
				this.PartyKick.Close();
				break;
				case EPopupType.PartyLeave:
				this.PartyLeave.Close();
				break;
				case EPopupType.FriendInvite:
				this.FriendInvite.Close();
				break;
				case EPopupType.FriendDelete:
				this.FriendDelete.Close();
				break;
				case EPopupType.FriendFollow:
				this.FriendFollow.Close();
				break;
				case EPopupType.FriendFollowConfirm:
				this.FriendFollowConfirm.Close();
				break;
				case EPopupType.UserSearch:
				this.UserSearch.Close();
				break;
				case EPopupType.UserSearchFail:
				this.UserSearchFail.Close();
				break;
				case EPopupType.UserSearchSuccess:
				this.UserSearchSuccess.Close();
				break;
				// Closes the same shared popup as FriendFollow, whichever mode it was opened in.
				case EPopupType.PartyLeaderFollow:
				this.FriendFollow.Close();
				break;
				case EPopupType.PartyLeaderFollowConfirm:
				this.FriendFollowConfirm.Close();
				break;
			}
		}

		/// <summary>
		/// 모두 닫기
		/// </summary>
		public void AllClose()
		{
			this.PartyInvite.Close();
			this.PartyChangeLeader.Close();
			this.PartyKick.Close();
			this.PartyLeave.Close();
			this.FriendInvite.Close();
			this.FriendDelete.Close();
			this.FriendFollow.Close();
			this.FriendFollowConfirm.Close();
			this.UserSearch.Close();
			this.UserSearchFail.Close();
			this.UserSearchSuccess.Close();
		}
	}
}
