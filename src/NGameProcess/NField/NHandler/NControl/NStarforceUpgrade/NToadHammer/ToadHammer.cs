/*
 * Starts the toad hammer step from the upgrade menu: on release it opens the confirmation popup
 * through StarforceUpgrade.OpenToadHammerConfirmPopup. No request is sent here. That popup's
 * Confirm handler calls SendToadHammer, and its Cancel handler unloads the popup.
 */
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NStarforceToadHammer;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NControl.NStarforceToadHammer;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;
using UnityEngine;
using NGameObject.NObject.NField.NControl.NStarforceTransmission;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NToadHammer
{
    public class ToadHammer : NBase.NObject.IHandler
    {
        public ToadHammer()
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
            // 두꺼비 망치 확인 팝업
            NFunction.StarforceUpgrade.OpenToadHammerConfirmPopup();
        }

        #endregion
    }
}
