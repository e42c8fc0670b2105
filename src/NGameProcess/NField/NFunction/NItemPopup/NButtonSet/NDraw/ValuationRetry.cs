/*
 * Shows, places and arms the re-valuation button, and mirrors Valuation with the valued check
 * turned around. Setting hides the button, then shows and positions it for Equip, Pet, PetEquip
 * (default position) and EquipCash (A-type position). Draw runs all item checks before it calls
 * Setting. An item that fails any check therefore leaves the button as earlier Setting calls left
 * it, because Draw never touches it. Only a valued, unsealed, unexpired equip item with potential
 * data gets the button shown with a handler attached.
 */
using System;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class ValuationRetry : IDraw
    {
        #region DrawList.IDraw

        public bool Setting(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {
            popup.ButtonSet.BtnValuationRetry.gameObject.SetActive(false);
            popup.ButtonSet.BtnValuationRetry.Button.gameObject.SetActive(false);

            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Equip ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Pet ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnValuationRetry.Setting_Default_Type, enable);
                return true;
            }
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnValuationRetry.Setting_A_Type, enable);
                return true;
            }
            return false;
        }
        private void setting(NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
        {
            popup.ButtonSet.BtnValuationRetry.gameObject.SetActive(enable);
            popup.ButtonSet.BtnValuationRetry.Button.gameObject.SetActive(enable);

            Vector3 vector = popup.ButtonSet.BtnValuationRetry.transform.localPosition;
            vector.x = setting.PosX;
            vector.y = setting.PosY;
            popup.ButtonSet.BtnValuationRetry.transform.localPosition = vector;
        }
        public void Draw(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            // Unlike Valuation, nothing is shown before these checks, so returning here makes no
            // change to the button at all.
            if (info.ItemFeature == null) return;
            if (info.ItemFeature.Equip == null) return;
            if (info.ItemFlyweight.Equip.Null) return;
            if (info.ItemFeature.Equip.IsSealed) return;
            if (info.ItemFlyweight.Equip.Potential.Null) return;
            // This is the opposite of the check in Valuation, so for one item at most one of the
            // two buttons ends up armed.
            if (!info.ItemFeature.Equip.GetValued()) return;
            // 기간만료 장비는 평가 불가
            if (!info.ItemFeature.Period.IsInfinite && info.ItemFeature.Period.TermDate == 0)
            {
                // The expiry check uses the same rule as Valuation: it applies only when the
                // period is finite and TermDate is 0, and it compares EndTime with the server's
                // local time.
                DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (info.ItemFeature.Period.EndTime < now) return;
            }

            // For popup types outside the four handled ones, Setting leaves the button hidden and
            // returns false, so no handler is attached.
            bool success = Setting(popupType, popup, true);
            if (!success) return;

            popup.ButtonSet.BtnValuationRetry.Button.Handler = new NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnValuationRetry(info);
            popup.ButtonSet.BtnValuationRetry.Button.SetState(true, true);
        }
        #endregion
    }
}
