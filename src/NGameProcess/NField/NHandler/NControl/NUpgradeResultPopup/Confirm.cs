/*
 * Closes the upgrade result popup on release. It unloads field.UpgradeResultPopup through the UI
 * loader and then sets that field to null, in the same order CloseButton uses for the transfer
 * window.
 */
namespace NGameProcess.NField.NHandler.NControl.NUpgradeResultPopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}   

        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.UpgradeResultPopup>.Unload(field.UpgradeResultPopup);
            field.UpgradeResultPopup = null;
        }
    }
}
