/*
 * Wraps the nickname change confirm popup and holds the old and new nicknames plus an item handle
 * in public fields; Control casts the inherited control.
 */
using NGameObject.NControl.NNicknameChangePopupField;

namespace NGameObject.NObject.NField.NControl.NNicknameChange
{
	public class NickNameChangeConfirmPopup : AObjectControl
	{
		public string OldNickname;
		public string NewNickname;
		public ulong ItemHandle;

		public NickNameChangeConfirmPopup() 
		{
		}

		public NGameObject.NControl.NNicknameChangePopupField.NicknameChangeConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NNicknameChangePopupField.NicknameChangeConfirmPopup;
			}
		}
	}
}
