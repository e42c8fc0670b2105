/*
 * Shows the logout confirmation inside the option window; this is blocked while the exit popup is
 * open or when no option window exists.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
    public class Logout : NBase.NObject.IHandler {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.ExitPopup != null) return;
            if (field.NewOption == null) return;

            field.NewOption.Control.Info.LogoutPopupObject.SetActive(true);
        }
    }
}
