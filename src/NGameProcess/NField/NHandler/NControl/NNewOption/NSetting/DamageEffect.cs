/*
 * Opens the damage effect popup on button release; the other pointer events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting {
	public class DamageEffect : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			NGameProcess.NField.NFunction.DamageEffectPopup.Open();
		}
	}
}
