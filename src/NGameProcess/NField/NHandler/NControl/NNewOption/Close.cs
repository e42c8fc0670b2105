/*
 * Unloads the option window and clears its reference on release, then re-enables the menu only
 * when the menu's memory check passes.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class Close : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
			field.NewOption = null;
            if (NGameProcess.NField.NFunction.NUI.Menu.CheckMemory())
                NGameProcess.NField.NFunction.NUI.Menu.Enable();
		}
	}
}
