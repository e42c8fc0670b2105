using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup
{
	/// <summary>
	/// 유저 검색 실패 팝업
	/// </summary>	
	public class UserSearchFail : MonoBehaviour 
	{
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnConfirm;

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.gameObject.SetActive(true);

			// The back key is mapped to the confirm button, because this popup has no separate
			// cancel.
			StackBackButton.Push(this.BtnConfirm);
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
