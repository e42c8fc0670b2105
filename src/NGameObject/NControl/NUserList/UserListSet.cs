using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using Logic;

namespace NGameObject.NControl.NUserList
{	
	/// <summary>
	/// 유저 리스트 셋
	/// </summary>
	public class UserListSet : MonoBehaviour
	{
		/// <summary>
		/// 선택여부
		/// </summary>
		public bool Selected = false;
		/// <summary>
		/// 유저 리스트
		/// </summary>
		public CUIListNew UserListGroup;
		/// <summary>
		/// 친구요청알림 이미지
		/// </summary>
		public GameObject NewFriendSpriteObject;
		/// <summary>
		/// 숫자텍스트
		/// </summary>
		public CUIText TextCounting;
		/// <summary>
		/// 최대 유저리스트 카운트
		/// </summary>
		private int maxUserListCount = 30;
		/// <summary>
		/// 최대 유저리스트 카운트
		/// </summary>
		public int MaxUserListCount
		{
			get 
			{
				return this.maxUserListCount; 
			}
			set
			{
				this.maxUserListCount = value;
			}
		}
		/// <summary>
		/// 탭 형태
		/// </summary>
		public enum ETab : int
		{
			/// <summary>
			/// The numeric values are used as indexes into UserListItemSet.TabList and as the
			/// CUITab page index, so their order must match both.
			/// </summary>
			Info = 0,
			Friend,
			Guild,
			Party
		}
		/// <summary>
		/// 변수
		/// </summary>
		private ETab etab;
		/// <summary>
		/// 탭 형태를 가져옵니다.
		/// </summary> 
		public ETab eTab
		{
			get
			{
				return this.etab;
			}
		}
		/// <summary>
		/// 클릭시 사용할 탭 컨트롤
		/// </summary>
		public CUITab Tab;
		/// <summary>
		/// 정보셋팅화면
		/// </summary>
		public global::NGameObject.NControl.NUserList.NTab.InfoSet InfoSet;
		/// <summary>
		/// 친구셋팅화면
		/// </summary>
		public global::NGameObject.NControl.NUserList.NTab.FriendSet FriendSet;
		/// <summary>
		/// 파티셋팅화면
		/// </summary>
		public global::NGameObject.NControl.NUserList.NTab.PartySet PartySet;
		/// <summary>
		/// 길드셋팅화면
		/// </summary>
		public global::NGameObject.NControl.NUserList.NTab.GuildSet GuildSet;
		/// <summary>
		/// 닫기버튼
		/// </summary>
		public CUIButton CloseButton;
		/// <summary>
		/// 유저 검색 버튼
		/// </summary>
		public CUIButton UserSearchButton;

		/// <summary>
		/// 유저 리스트 팝업
		/// </summary>
		public UserListPopup UserListPopup;

		/// <summary>
		/// 선택된 유저 정보
		/// </summary>
		public SelectUserData SelectUserData = new SelectUserData();

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.Selected = false;

			// Selection is reset so no character from an earlier session stays selected.
			this.SelectUserData.CharNo = 0;
			this.SelectUserData.Handle = 0;
			this.SelectUserData.CharName = string.Empty;

			this.NewFriendSpriteObject.SetActive(false);

			// Opening always starts on the Info tab.
			this.SetTab(UserListSet.ETab.Info);
		}

		/// <summary>
		/// 닫기
		/// </summary>
		public void Close()
		{
			// GuildSet is not closed here.
			this.InfoSet.Close();
			this.FriendSet.Close();
			this.PartySet.Close();
			this.UserListPopup.AllClose();
		}

		/// <summary>
		/// 탭 설정
		/// </summary>
		public void SetTab(UserListSet.ETab eTab)
		{			
			this.Selected = false;
			int count = this.UserListGroup.ListItem.Count;
			// The counter shows the current item count over the maximum, for example "12/30".
			this.TextCounting.SetText(count.ToString() + "/" + this.MaxUserListCount.ToString(), false);

			this.etab = eTab;
			this.Tab.Change((int)this.etab);
		
			// The value 0 is ETab.Info. Exactly one of the four set screens is opened and the
			// other three are closed.
			if (0 == (int)this.etab)
			{
				this.InfoSet.Open();
				this.FriendSet.Close();
				this.PartySet.Close();
				this.GuildSet.Close();
			}
			else if (this.etab == UserListSet.ETab.Friend)
			{
				this.InfoSet.Close();
				this.FriendSet.Open();
				this.PartySet.Close();
				this.GuildSet.Close();

			}
			else if (this.etab == UserListSet.ETab.Party)
			{
				this.InfoSet.Close();
				this.FriendSet.Close();
				this.PartySet.Open();
				this.GuildSet.Close();
			}
			else if (this.etab == UserListSet.ETab.Guild)
			{
				this.InfoSet.Close();
				this.FriendSet.Close();
				this.PartySet.Close();
				this.GuildSet.Open();
			}
		}

		/// <summary>
		/// 선택후 처리
		/// </summary>
		public void SelectedItem(SelectUserData selectUserData)
		{
			this.Selected = true;

			// The fields are copied, not the reference, so later changes to the caller's object do
			// not change the stored selection.
			this.SelectUserData.CharNo = selectUserData.CharNo;
			this.SelectUserData.Handle = selectUserData.Handle;
			this.SelectUserData.CharName = selectUserData.CharName;
		}

		/// <summary>
		/// 선택 초기화
		/// </summary>
		public void InitSelectedItem()
		{
			this.Selected = false;

			this.SelectUserData.CharNo = 0;
			this.SelectUserData.Handle = 0;
			this.SelectUserData.CharName = string.Empty;

			this.NewFriendSpriteObject.SetActive(false);

			// The current tab is re-applied, which reopens its set screen and resets its buttons
			// to their default states.
			this.SetTab(this.eTab);
		}

		/// <summary>
		/// 클리어
		/// </summary>
		public void Clean()
		{
			this.Selected = false;

			this.SelectUserData.CharNo = 0;
			this.SelectUserData.Handle = 0;
			this.SelectUserData.CharName = string.Empty;

			// Each item's game object is destroyed before the list is cleared, so no UI objects
			// are left behind without an entry.
			for (int list = 0; list < this.UserListGroup.ListItem.Count; list++) {
				UIBase.NComponent.NList.ListItem listItem = this.UserListGroup.ListItem[list];
				GameObject.Destroy(listItem.Item.gameObject);
			}
			this.UserListGroup.ListItem.Clear();
		}
	}
}
