/*
 * Releasing the toad hammer button opens the toad hammer confirmation window through the upgrade
 * popup's drawing functions. That window's own Confirm and Cancel handlers then either send the
 * request or unload it. The down, long-press and hover events are empty.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NControl.NItemPopup.NPopup;
using NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NItemPopup;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer
{
    public class ToadHammer : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenToadHammerConfirmPopup();
        }
    }
}
