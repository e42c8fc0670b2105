/*
 * On release, unloads the open option window, clears its field reference and then starts a login
 * through the toy facade; nothing happens if no option window is open.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class AuthLogin : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			if(field.NewOption == null) return;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
			field.NewOption = null;

			NGameObject.NToy.Static.Instance.Facade.Login();
		}
	}
}
