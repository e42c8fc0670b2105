/*
 * Toggles the set item popup from the item popup's set button on release. If the popup is already
 * open and loaded it is closed; otherwise it is opened with the item info stored when the handler
 * was built.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using NGameObject.NControl.NItemPopup.NPopup;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NPopupSet
{
    public class BtnOpenSetItemPopup : NBase.NObject.IHandler
    {
        /// <summary>
        /// The item info passed to the inner popup set when the set popup is opened.
        /// </summary>
        public NGameObject.NControl.NItemPopup.NData.Info info;

        public BtnOpenSetItemPopup(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            this.info = info;
        }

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

            // The popup counts as open only when both the popup and its control exist. A window
            // whose control is missing is opened again rather than closed.
            if (field.ItemPopupSetItemPopup != null && field.ItemPopupSetItemPopup.Control != null)
            {                
                NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(InnerPopupType.ItemPopupSetItemPopup);
                return;
            }

            NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(InnerPopupType.ItemPopupSetItemPopup, info);
        }
    }
}
