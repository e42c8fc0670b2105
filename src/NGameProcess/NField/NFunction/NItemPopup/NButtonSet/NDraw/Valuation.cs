/*
 * Shows, places and arms the valuation button in an item popup. Setting hides the button, then
 * shows it at its default position for Equip, Pet and PetEquip popups or at its A-type position
 * for EquipCash, and returns false for any other popup type. Draw first calls Setting to show the
 * button in a non-clickable state. It attaches a click handler only for an unsealed equip item
 * that has potential data, has not been valued yet, and has not expired. An item that is already
 * valued hides the button instead, which is the reverse of the condition ValuationRetry checks.
 */
using System;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class Valuation : IDraw
    {
        #region DrawList.IDraw

        public bool Setting(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {
            // The button is hidden before the type checks, so a popup type that matches no branch
            // leaves it hidden and Setting returns false.
            popup.ButtonSet.BtnValuation.gameObject.SetActive(false);
            popup.ButtonSet.BtnValuation.Button.gameObject.SetActive(false);

            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Equip ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Pet ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnValuation.Setting_Default_Type, enable);
                return true;
            }
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnValuation.Setting_A_Type, enable);
                return true;
            }
            return false;
        }
        private void setting(NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
        {
            // Only the x and y of the local position come from the setting, so the z value already
            // on the transform is kept.
            popup.ButtonSet.BtnValuation.gameObject.SetActive(enable);
            popup.ButtonSet.BtnValuation.Button.gameObject.SetActive(enable);

            Vector3 vector = popup.ButtonSet.BtnValuation.transform.localPosition;
            vector.x = setting.PosX;
            vector.y = setting.PosY;
            popup.ButtonSet.BtnValuation.transform.localPosition = vector;
        }
        public void Draw(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool success = Setting(popupType, popup, true);
            if (!success) return;

            // The button starts in the state set here. Every early return below leaves it like
            // this, and only a full pass through the checks reaches SetState(true, true).
            popup.ButtonSet.BtnValuation.Button.SetState(false, true);

            if (info.ItemFeature == null) return;
            if (info.ItemFeature.Equip == null) return;
            if (info.ItemFlyweight.Equip.Null) return;
            if (info.ItemFeature.Equip.IsSealed) return;
            if (info.ItemFlyweight.Equip.Potential.Null) return;
            if (info.ItemFeature.Equip.GetValued())
            {
                // For a valued item the button is hidden again with enable false, and the method
                // returns before any handler is attached.
                Setting(popupType, popup, false);
                return;
            }
            // 기간만료 장비는 평가 불가
            if (!info.ItemFeature.Period.IsInfinite && info.ItemFeature.Period.TermDate == 0)
            {
                // The expiry check runs only when the period is not infinite and TermDate is 0; a
                // nonzero TermDate skips it. For example, an EndTime one minute before the
                // server's local time returns here with the button shown but not armed.
                DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (info.ItemFeature.Period.EndTime < now) return;
            }

            // A new handler wrapping the current info is created on every Draw, so it replaces the
            // one bound to the previously shown item.
            popup.ButtonSet.BtnValuation.Button.Handler = new NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnValuation(info);
            popup.ButtonSet.BtnValuation.Button.SetState(true, true);
        }
        #endregion
    }
}
