/*
 * Acknowledges the transmission result on release and unloads the result window. If the upgrade
 * popup is still open, it then switches to the upgrade tab with the resulting item selected.
 */
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NTransmission.NResult
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The item is read before unloading, because the result popup that holds it is
            // released on the next line.
            Logic.NFeature.Item logicItem = field.UpgradeTransmissionResultPopup.Item;
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionResultPopup>.Unload(field.UpgradeTransmissionResultPopup);
            field.UpgradeTransmissionResultPopup = null;
            // The destroyed item's removal closed its item popup and this window with it.
            if (null == field.ItemPopupUpgradePopup)
                return;

            // Setting the selected item first lets the tab switch below work on the resulting
            // item.
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectedItem = logicItem;

            // Hides the transmission tab's game object before switching, so the upgrade tab is the
            // one left showing.
            field.ItemPopupUpgradePopup.Control.TransmissionTab.gameObject.SetActive(false);
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectMenuTab(NGameObject.NControl.ItemPopupUpgradePopup.ETab.Upgrade);
        }
    }
}
