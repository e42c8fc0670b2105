/*
 * Sends the dropout request and shows the matching system message, provided the option window is
 * open and the exit popup is not.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class BtnDropoutPopupConfirm : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			if(field.ExitPopup != null) return;
			if(field.NewOption == null) return;

			Logic.NPerform.NGame.NUser.QA_Dropout.Send();
			NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("DropoutPopup_Process");
		}
	}
}
