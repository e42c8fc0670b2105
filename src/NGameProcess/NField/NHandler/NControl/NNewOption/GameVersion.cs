/*
 * Returns early unless no exit popup is open and an option window exists; it performs no other
 * action.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class GameVersion : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			if(field.ExitPopup != null) return;
			if(field.NewOption == null) return;
		}
	}
}
