/*
 * Opens the association popup on button release; the other pointer events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class Association : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			NGameProcess.NField.NFunction.AssociationPopup.Open();
		}
	}
}
