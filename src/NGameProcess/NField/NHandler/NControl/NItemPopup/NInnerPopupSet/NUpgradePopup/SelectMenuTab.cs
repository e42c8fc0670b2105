/*
 * Switches the upgrade popup to the tab the player released on. The tab comes from the shared UI
 * component's Key cast to the tab enum, and it is compared with the tab control's current
 * selection.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class SelectMenuTab : NBase.NObject.IHandler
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
            ItemPopupUpgradePopup.ETab curEtab = (ItemPopupUpgradePopup.ETab)UIBase.NComponent.Static.Instance.Temp.Key;
            ItemPopupUpgradePopup.ETab selectIndex = (ItemPopupUpgradePopup.ETab)NGameObject.NObject.Static.Instance.Field.ItemPopupUpgradePopup.Control.Tab.SelectIndex;
            // Releasing on the tab that is already selected returns early, so that tab is not
            // redrawn.
            if (curEtab == selectIndex)
            {
                return;
            }

            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectMenuTab(curEtab);
        }
    }
}
