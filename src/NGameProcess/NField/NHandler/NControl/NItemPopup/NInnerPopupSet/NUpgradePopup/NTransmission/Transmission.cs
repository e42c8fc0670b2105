/*
 * Releasing the transmission button opens the transmission confirmation window through the upgrade
 * popup's drawing functions. No item or cost checks are made in this handler.
 */
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NItemPopup;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NTransmission
{
    public class Transmission : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenTransmissionConfirmPopup();
        }
    }
}
