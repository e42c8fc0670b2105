/*
 * Defines the selected-user record used by the user list and its popups, and the popup that shows
 * a found user. SelectUserData carries a character number, an object handle and a name;
 * UserListSet copies these fields into its own instance on selection rather than keeping the
 * caller's object. The popup's Open shows it and pushes its close button onto the back-button
 * stack, and Close hides it and releases the preview texture and creature. The three invite pairs
 * each swap an enabled button for a disabled one that carries a message through SetReturnKey.
 */
using UnityEngine;
using UIBase.NComponent;

using Logic;

namespace NGameObject.NControl.NUserList {
	/// <summary>
	/// 유저 검색 성공 정보
	/// </summary>	
	public class SelectUserData
	{
		/// <summary>
		/// 캐릭터 코드
		/// </summary>
		public ulong CharNo = 0;

		/// <summary>
		/// 오브젝트 핸들
		/// </summary>
		public uint Handle = 0;

		/// <summary>
		/// 캐릭터 닉네임
		/// </summary>
		public string CharName = string.Empty;
	}
}

namespace NGameObject.NControl.NUserList.NPopup {
	/// <summary>
	/// 유저 검색 성공 팝업
	/// </summary>	
	public class UserSearchSuccess : MonoBehaviour 
	{
		/// <summary>
		/// Preview creature handed in from elsewhere; Close destroys its GameObject and clears the
		/// reference.
		/// </summary>
		public NGameObject.NObject.Creature creature;
		public SelectUserData SelectUserData = new SelectUserData();
		public UISprite CharacterBackground;
		public UISprite CharacterRoot;
		public UIBase.NComponent.CUIText TextLevel;
		public UIBase.NComponent.CUIText TextName;
		public UIBase.NComponent.CUIText TextJop;
		public UIBase.NComponent.CUIText TextGuild;
		public UIBase.NComponent.CUIText TextConnection;
		public UIBase.NComponent.CUIButton BtnUserInfo;
		public UIBase.NComponent.CUIButton BtnClose;
		public UIBase.NComponent.CUIButton BtnInvitePartyEnable;
		public UIBase.NComponent.CUIButton BtnInvitePartyDisable;
		public UIBase.NComponent.CUIButton BtnInviteFriendEnable;
		public UIBase.NComponent.CUIButton BtnInviteFriendDisable;
		public UIBase.NComponent.CUIButton BtnInviteGuildEnable;
		public UIBase.NComponent.CUIButton BtnInviteGuildDisable;
		/// <summary>
		/// Texture whose loaded resource Close unloads and drops.
		/// </summary>
		public UIBase.NComponent.CUITexture Texture;

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.gameObject.SetActive(true);

			StackBackButton.Push(this.BtnClose);
		}

		/// <summary>
		/// 닫기 
		/// </summary>
		public void Close()
		{
			this.gameObject.SetActive(false);

			// The resource is unloaded and then nulled so a second Close does not unload it again;
			// the creature reference is likewise nulled after its object is destroyed.
			if (null != this.Texture) {
				NBase.NObject.Resource.Texture oldTexture = this.Texture.Resource;
				NBase.NProcess.NPerform.Resource.Unload (this.Texture.Resource);
				this.Texture.Resource = null;
			}
			
			if (this.creature != null) {
				GameObject.Destroy (this.creature.GameObject);
			}
			this.creature = null;
		}

		/// <summary>
		/// 파티초대가능상태
		/// </summary>
		public void InvitePartyEnable()
		{
			this.BtnInvitePartyEnable.gameObject.SetActive(true);
			this.BtnInvitePartyDisable.gameObject.SetActive(false);
			// Overwrites any message left by InvitePartyDisable; the friend and guild pairs below
			// follow the same pattern.
			this.BtnInvitePartyDisable.SetReturnKey(string.Empty);
		}

		/// <summary>
		/// 파티초대불가상태
		/// </summary>
		public void InvitePartyDisable(string disableMsg)
		{
			this.BtnInvitePartyEnable.gameObject.SetActive(false);
			this.BtnInvitePartyDisable.gameObject.SetActive(true);
			// The disabled button keeps the reason passed in, set through SetReturnKey.
			this.BtnInvitePartyDisable.SetReturnKey(disableMsg);
		}

		/// <summary>
		/// 친구초대가능상태
		/// </summary>
		public void InviteFriendEnable()
		{
			this.BtnInviteFriendEnable.gameObject.SetActive(true);
			this.BtnInviteFriendDisable.gameObject.SetActive(false);
			this.BtnInviteFriendDisable.SetReturnKey(string.Empty);
		}

		/// <summary>
		/// 친구초대불가상태
		/// </summary>
		public void InviteFriendDisable(string disableMsg)
		{
			this.BtnInviteFriendEnable.gameObject.SetActive(false);
			this.BtnInviteFriendDisable.gameObject.SetActive(true);
			this.BtnInviteFriendDisable.SetReturnKey(disableMsg);
		}

		/// <summary>
		/// 길드초대가능상태
		/// </summary>
		public void InviteGuildEnable()
		{
			this.BtnInviteGuildEnable.gameObject.SetActive(true);
			this.BtnInviteGuildDisable.gameObject.SetActive(false);
			this.BtnInviteGuildDisable.SetReturnKey(string.Empty);
		}

		/// <summary>
		/// 길드초대불가상태
		/// </summary>
		public void InviteGuildDisable(string disableMsg)
		{
			this.BtnInviteGuildEnable.gameObject.SetActive(false);
			this.BtnInviteGuildDisable.gameObject.SetActive(true);
			this.BtnInviteGuildDisable.SetReturnKey(disableMsg);
		}
	}
}
