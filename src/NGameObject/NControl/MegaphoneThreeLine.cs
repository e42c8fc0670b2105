/*
 * Holds the widgets of a three-line megaphone input window and watches the shared on-screen
 * keyboard while input is active. LateUpdate does nothing unless inputState is true and the
 * field-side MegaphoneThreeLine state exists. Once the keyboard reports it is no longer enabled,
 * LateUpdate clears inputState and takes the stored text of the second or third box from that
 * field state. It then calls the keyboard open routine again with that text and the three-line
 * megaphone callback.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NField.NControl;

namespace NGameObject.NControl
{
	public class MegaphoneThreeLine : IControl
	{
		public CUIButton        SubmitButton;
		public CUIButton		CloseButton;
		public CUIButton 		FisrtInputBoutton;
		public CUIButton		SecondInputBoutton;
		public CUIButton		ThirdInputBoutton;
		
		public CUIText			FirstInputText;
		public CUIText			SecondInputText;
		public CUIText			ThirdInputText;
		public CUIText			InputText;

		/// <summary>
		/// Exposed read-only through MaxMessageLength and starts at 36.
		/// </summary>
		private int			    maxMessageLength = 36;
		public bool				MaxMessageLengthFlag = false;

		public int MaxMessageLength
		{
			get { return maxMessageLength; }
		}
		
		/// <summary>
		/// Must be set to true for LateUpdate to act. LateUpdate clears it on the first frame the
		/// keyboard is seen closed, so the Open call below runs once per activation.
		/// </summary>
		public bool inputState = false;

		public override void SetBackButton ()
		{
			StackBackButton.Push( CloseButton );
		}

		public void LateUpdate()
		{
			if(!inputState)
				return;

			Keyboard keyboard = NObject.NStatic.Static.Instance.Keyboard;
			Field field = NObject.Static.Instance.Field;
			// Returns early while the field-side state is absent, leaving inputState true so the
			// check repeats next frame.
			if(field.MegaphoneThreeLine == null)
				return;

			//Keyboard Close Check
			if(!keyboard.IsEnable)
			{
				//Input State Off
				inputState = false;

				//Get Input String
				string lastInputString = string.Empty;
				// Only the second and third boxes map to stored text. Any other state, including
				// the first box, sends an empty string.
				if(field.MegaphoneThreeLine.inputState == NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxSecond)
				{
					lastInputString = field.MegaphoneThreeLine.MegaphoneChatValueSecond;
				}
				else if (field.MegaphoneThreeLine.inputState == NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxThird)
				{
					lastInputString = field.MegaphoneThreeLine.MegaphoneChatValueThird;
				}
				
				//Send String
				NGameProcess.NStatic.Keyboard.Open(NGameProcess.NField.NFunction.Megaphone.CallbackInputThreeLine, lastInputString, true);
			}
		}
	}
}
