/*
 * Closes the dropout confirmation inside the option window and shows its first message again, but
 * only when no exit popup is open and an option window exists.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class BtnDropoutPopupCancel : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			if(field.ExitPopup != null) return;
			if(field.NewOption == null) return;

			field.NewOption.Control.Info.FirstMessageObject.SetActive(true);
			field.NewOption.Control.Info.SecondMessageObject.SetActive(false);
			field.NewOption.Control.Info.DropoutPopup.SetActive(false);
		}
	}
}
