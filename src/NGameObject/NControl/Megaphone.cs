/*
 * Megaphone message entry window with four line buttons and texts, a two-line input text, submit
 * and close buttons, and a fixed MaxMessageLength of 7. While inputState is set, LateUpdate
 * watches the shared keyboard. Once the keyboard closes, it reopens it with the text stored for
 * the selected line.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;


using Logic.NFeature;

using NGameProcess;

using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NField.NControl;



namespace NGameObject.NControl {
	public class Megaphone : IControl {

		public CUITextDouble Title;

		public CUIButton SubmitButton;  //정말 등록할거래요?
		public CUIButton CloseButton;   //닫기

		public CUIButton FisrtInputBoutton;  //메시지 입력하는 곳1
		public CUIButton SecondInputBoutton;  //2
		public CUIButton ThirdInputBoutton;  //3
		public CUIButton FourthInputBoutton;  //4

		public CUIText FirstInputText;	    //첫번째 메시지 입력창
		public CUIText SecondInputText;		//두번째 메시지 입력창
		public CUIText ThirdInputText;	    //세번째 메시지 입력창
		public CUIText FourthInputText;		//네번째 메시지 입력창

		public CUIText InputText;	//2줄 입력창
		
		public bool MaxMessageLengthFlag;

		public bool inputState;
		
		private int maxMessageLength = 7;

		public int MaxMessageLength {
			get {
				return maxMessageLength;
			}
		}

		public override void SetBackButton() {
			StackBackButton.Push(CloseButton);
		}

		public void LateUpdate() {
			// Polling only runs between a caller setting inputState and the keyboard closing.
			if(!inputState)
				return;

			Keyboard kb = NObject.NStatic.Static.Instance.Keyboard;
			Field f = NObject.Static.Instance.Field;

			// With no field megaphone there is no stored text to restore, so the check waits for a
			// later frame.
			if(f.Megaphone == null)
				return;

			if(!kb.IsEnable) {
				// Cleared first so the keyboard is reopened only once per close.
				inputState = false;

				// The second, third and fourth box states take their stored value; any other
				// state, including the first box, reopens the keyboard with an empty string.
				string str = string.Empty;
				if(f.Megaphone.inputState == NObject.NField.NControl.Megaphone.InputState.selectedInputBoxSecond) {
					str = f.Megaphone.MegaphoneChatValueSecond;
				} else if(f.Megaphone.inputState == NObject.NField.NControl.Megaphone.InputState.selectedInputBoxThird) {
					str = f.Megaphone.MegaphoneChatValueThird;
				} else if(f.Megaphone.inputState == NObject.NField.NControl.Megaphone.InputState.selectedInputBoxFourth) {
					str = f.Megaphone.MegaphoneChatValueFourth;
				}

				f.Megaphone.keyboardOpen = true;
				
				NGameProcess.NStatic.Keyboard.Open(NGameProcess.NField.NFunction.Megaphone.CallbackInputMegaphone, str, true);
			}
		}
	}
}
