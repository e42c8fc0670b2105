namespace NGameObject.NControl
{
	/// <summary>
	/// 편지 유효기간 지난 표시를 보고 나가다
	/// </summary>
	public class ExpireMailExitPopup : IControl
	{
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton OkButton;
		/// <summary>
		/// 취소 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton CancelButton;
		/// <summary>
		/// 선택 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton SelectButton;
		
		/// <summary>
		/// Define a act to do when Back Button and a alias to CancelButton
		/// </summary>
		public override void SetBackButton()
		{
			// The back button acts the same as pressing Cancel.
			StackBackButton.Push(this.CancelButton);
		}
	}
}
