/*
 * Starts the transmission step from the upgrade menu by opening the transmission confirmation
 * popup through StarforceUpgrade.OpenTransmissionConfirmPopup. Nothing is sent here. That popup's
 * Confirm handler calls SendTransmission, and its Cancel handler unloads the popup.
 */
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NStarforceTransmission;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NControl.NStarforceTransmission;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission
{
    public class Transmission : NBase.NObject.IHandler
    {
        public Transmission()
        {
        }

        #region IHandler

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
            // 전송 확인 팝업
            NFunction.StarforceUpgrade.OpenTransmissionConfirmPopup();
        }

        #endregion
    }
}
