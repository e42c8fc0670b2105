/*
 * Hides the game version popup inside the option window, unless the exit popup is open or no
 * option window exists.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class GameVersionPopupConfirm : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			if(field.ExitPopup != null) return;
			if(field.NewOption == null) return;

			field.NewOption.Control.Info.GameVersionPopupObject.SetActive(false);
		}
	}
}
