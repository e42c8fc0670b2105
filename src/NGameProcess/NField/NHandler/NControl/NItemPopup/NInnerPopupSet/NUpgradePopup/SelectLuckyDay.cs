/*
 * Releasing the lucky day option toggles or applies it through the upgrade popup's drawing
 * functions.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction.NItemPopup;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class SelectLuckyDay : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OnLuckyDaySelected();
        }
    }
}
