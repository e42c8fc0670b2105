using UnityEngine;

namespace NGameObject.NControl.NUserList.NUserListItemSet
{
	/// <summary>
	/// 정보탭
	/// </summary>	
	public class TabInfo : IUserListItemTab 
	{
		/// <summary>
		/// 직업명
		/// </summary>		
		public UIBase.NComponent.CUIText TextJobName;
		/// <summary>
		/// 레벨정보
		/// </summary>		
		public UIBase.NComponent.CUIText TextLevel;

		/// <summary>
		/// 선택여부
		/// </summary>
		public override void Selected(bool selected)
		{
			// The selected argument is ignored. This only activates the tab, and the item toggles
			// selection visuals itself.
			this.gameObject.SetActive(true);
		}
	}
}
