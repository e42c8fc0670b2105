using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup
{
	/// <summary>
	/// 유저 검색 입력 팝업
	/// </summary>	
	public class UserSearch : MonoBehaviour 
	{
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnConfirm;

		/// <summary>
		/// 취소 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnCancel;

		/// <summary>
		/// 입력 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnInputBox;

		/// <summary>
		/// 닉네임 입력 버튼
		/// </summary>
		public UIBase.NComponent.CUIText TextNickName;

		/// <summary>
		/// 최대 문자열 길이
		/// </summary>
		private int maxMessageLength = 30;

		/// <summary>
		/// 최대 문자열 길이를 가져옵니다.
		/// </summary>
		public int MaxMessageLength
		{
			get
			{
				return this.maxMessageLength;
			}
		}

		/// <summary>
		/// 최대 문자열 길이 도달 여부 
		/// </summary>
		public bool MaxMessageLengthFlag
		{
			get;
			set;
		}

		/// <summary>
		/// 닉네임 입력 값
		/// </summary>
		public string NickNameValue
		{
			get;
			set;
		}

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			// Showing the popup first, then clearing the stored value and the label, means each
			// open starts from an empty nickname even if the last search left text behind.
			this.gameObject.SetActive(true);

			this.NickNameValue = string.Empty;

			this.TextNickName.SetText(string.Empty, false);

			// Pushing the cancel button onto the back-button stack lets the device back key act as
			// cancel while this popup is open.
			StackBackButton.Push(this.BtnCancel);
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
