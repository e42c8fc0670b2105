/*
 * On release, asks the toy facade to show a banner plate with fixed arguments.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class CustomerCenter : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
                NGameObject.NToy.Static.Instance.Facade.ShowBannerPlate("2", 1);
		}
	}
}
