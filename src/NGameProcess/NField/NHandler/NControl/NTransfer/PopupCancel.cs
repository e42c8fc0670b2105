/*
 * Hides the transfer info popup on release. The Transfer window and its selected flyweight are
 * left untouched, and only OnUp acts.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransfer
{
    public class PopupCancel : NBase.NObject.IHandler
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
