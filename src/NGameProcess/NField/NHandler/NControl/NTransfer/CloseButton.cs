/*
 * Closes the transfer window on release. It unloads the field's Transfer object through the UI
 * loader and then sets field.Transfer to null, so later reads of it see null.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransfer
{
    public class CloseButton : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Transfer>.Unload(field.Transfer);
            field.Transfer = null;
        }
    }
}
