using UnityEngine;
using UIBase.NComponent;
using Logic.NTable;

namespace NGameObject.NControl {
    //확성기 팝업에서 캐쉬 등록하러 가기 버튼을 눌렀을때 나오는 입력 팝업입니다.
    public class MegaphoneNH : IControl {

		/// <summary>
		/// Normal and high variants share one input. Each opener shows its own group but never
		/// hides the other.
		/// </summary>
		public GameObject NomalTextGroup;
		public GameObject HightTextGroup;

		public CUIButton InputBoutton;  //메시지 입력하는 곳
		public CUIText InputText;	    //메시지 입력창
		public CUIButton SubmitButton;  //정말 등록할거래요?
		public CUIButton CancelButton;  //닫기

		public bool MaxMessageLengthFlag;

		public int MaxMessageLength = 36;

		public override void SetBackButton() {
			StackBackButton.Push(CancelButton);
		}

		public void OpenNomal() {
			Enable(true);
			NomalTextGroup.SetActive(true);
		}

		public void OpenHight() {
			Enable(true);
			HightTextGroup.SetActive(true);
		}
    }
}
