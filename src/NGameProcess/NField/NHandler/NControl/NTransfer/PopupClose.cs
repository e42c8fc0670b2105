/*
 * Hides the transfer info popup on release, the same single step PopupCancel takes. The other
 * input callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransfer
{
    public class PopupClose : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.Static.Instance.Field.Transfer.Control.InfoPopup.gameObject.SetActive(false);
        }
    }
}
