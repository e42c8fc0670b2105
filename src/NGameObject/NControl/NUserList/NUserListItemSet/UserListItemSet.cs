using System.Collections.Generic;
using UnityEngine;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NUserList
{
	/// <summary>
	/// 유저 리스트 아이템
	/// </summary>	
	public class UserListItemSet : UIBase.NObject.NList.UIListItem
	{
		/// <summary>
		/// Selected
		/// </summary>
		public bool Selected = false;
		/// <summary>
		/// 직업 아이콘
		/// </summary>
		public UIBase.NComponent.CUISprite JopSprite;
		/// <summary>
		/// 닉네임
		/// </summary>
		public UIBase.NComponent.CUIText TextName;
		/// <summary>
		/// 선택된 아이템
		/// </summary>
		public UIBase.NComponent.CUIButton BtnSelect;
		/// <summary>
		/// 선택되지 않은 아이템
		/// </summary>
		public GameObject DefaultObject;
		/// <summary>
		/// 선택된 아이템
		/// </summary>
		public GameObject SelectedObject;
		/// <summary>
		/// 온라인유저 정보버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnOnlineUserInfo;
		/// <summary>
		/// 오프라인유저 정보버튼
		/// </summary>
		public GameObject OfflineUserInfoObject;
		/// <summary>
		/// 귓속말버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnWhisper;
		/// <summary>
		/// 귓속말버튼불가
		/// </summary>
		public GameObject WhisperDisableObject;
		/// <summary>
		/// 탭
		/// </summary>
		public List<IUserListItemTab> TabList;
		/// <summary>
		/// 선택된 유저정보
		/// </summary>
		public SelectUserData SelectUserData = new SelectUserData();

		/// <summary>
		/// 아이템 선택
		/// </summary>
		/// <param name="selected">선택여부</param>
		public void SelectItem(UserListSet.ETab eTab, bool selected)
		{
			// The list is indexed 0 to 3, matching the UserListSet.ETab values Info, Friend, Guild
			// and Party, so TabList must hold at least four entries in that order.
			this.Selected = selected;

			// All four tabs are hidden first, so only the tab matching eTab is left active after
			// the Selected call below.
			this.TabList[0].gameObject.SetActive(false);
			this.TabList[1].gameObject.SetActive(false);
			this.TabList[2].gameObject.SetActive(false);
			this.TabList[3].gameObject.SetActive(false);

			int tabNum = (int)eTab;
			this.TabList[tabNum].Selected(selected);

			// The default and selected objects are always the opposite of each other.
			if (false == selected) {
				this.DefaultObject.SetActive(true);
				this.SelectedObject.SetActive(false);
			} else {
				this.DefaultObject.SetActive(false);
				this.SelectedObject.SetActive(true);
			}
		}

		/// <summary>
		/// 연결상태설정
		/// </summary>
		public void Connection(bool connection, string name)
		{
			if (connection) {
				// Online names are drawn in dark grey and offline names in light grey, using
				// inline color codes.
				this.TextName.SetText("[676767]" + name, false);
			}else{
				this.TextName.SetText("[BEBEBE]" + name, false);
			}
		}

		/// <summary>
		/// 직업 아이콘 설정
		/// </summary>
		public void SetJopSprite(string jopIconName)
		{
			this.JopSprite.SetSprite(jopIconName, false);
		}
	}
}
