namespace NGameObject.NControl {

	using UIBase.NComponent;

    /// <summary>
    /// Megaphone popup for attaching a selected bag item to the message.
    /// </summary>
    public class MegaphoneItem : IControl {

		public UnityEngine.GameObject TextGroup;

		public CUIButton InputButton;  //메시지 입력하는 곳
		public CUIText InputText;	    //메시지 입력창
		public CUIButton SubmitButton;  //정말 등록할거래요?
		public CUIButton CancelButton;  //닫기
		public CUIButton RegistButton;  //등록 하러 가기.

		public CUISprite Icon;  //선택한 아이템 아이콘.
		public CUISprite Grade; //선택한 아이템 등급

		public CUIText Upgrade;

		public CUISprite ExpiredMark;  //유효기간이 만료된 아이템표시
		public CUISprite ImpossibleMark;  //사용 금지 아이템 표시
		
		public bool MaxMessageLengthFlag;

		/// <summary>
		/// Input length cap for this popup. The flag above records when the cap is reached.
		/// </summary>
		public int MaxMessageLength = 36;

		public override void SetBackButton() {
			StackBackButton.Push(CancelButton);
		}

		public void Open() {
			Enable(true);
			TextGroup.SetActive(true);
		}
	}
}
