/*
 * Wraps the nickname change complete popup; Control casts the inherited control with as, giving
 * null on mismatch.
 */
using Logic;
using NGameObject.NControl.NNicknameChangePopupField;

namespace NGameObject.NObject.NField.NControl.NNicknameChange
{
	public class NickNameChangeCompletePopup : AObjectControl
	{
		public NickNameChangeCompletePopup() 
		{
		}

		public NGameObject.NControl.NNicknameChangePopupField.NicknameChangeCompletePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NNicknameChangePopupField.NicknameChangeCompletePopup;
			}
		}
	}
}
