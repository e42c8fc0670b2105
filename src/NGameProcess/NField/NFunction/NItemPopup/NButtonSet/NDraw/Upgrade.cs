/*
 * Shows the upgrade button for equipment and pet popups, sets its label and decides whether it can
 * be pressed, attaching a reason key when it can't. Setting accepts Equip, Pet and PetEquip with
 * Setting_Default_Type and EquipCash with Setting_A_Type. Draw starts from a disabled button with
 * the upgrade label, a BtnUpgrade handler and an empty return key. It then checks the item in
 * order: missing upgrade data, sealed, one excluded item index, and period items that have a term
 * or have expired. The first check that matches sets its key, or a different label for sealed
 * items, and returns. Only an item that passes every check is enabled at the end.
 */
using ClientLogic.Table.NFlyweight.NItem;
using NGameProcess.NField.NFunction.NItemPopup.NStrategy;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using static NGameObject.NControl.NItemPopup.Types;
using UnityEngine;
using NBase.NObject;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    /// <summary>
    ///  아이템팝업의 강화 버튼을 설정한다.
    /// </summary>
    public class Upgrade : IDraw
    {
        #region IDraw 멤버

        public bool Setting(PopupType popupType, Popup popup, bool enable)
        {
            // 초기화
            popup.ButtonSet.BtnUpgrade.gameObject.SetActive(false);
            // The button is reset to hidden, so popup types other than the four below never show
            // it.
            popup.ButtonSet.BtnUpgrade.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip)
            {
                setting(popup, popup.ButtonSet.BtnUpgrade.Setting_Default_Type, enable);
                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnUpgrade.Setting_A_Type, enable);
                return true;
            }

            if (popupType == PopupType.Pet ||
                popupType == PopupType.PetEquip)
            {
                // Pet and PetEquip are tested separately but land on the same Setting_Default_Type
                // position as Equip.
                setting(popup, popup.ButtonSet.BtnUpgrade.Setting_Default_Type, enable);
                return true;
            }

            // For other types the button stays hidden, and Draw returns before any label or
            // handler is set.
            return false;
        }


        /// <summary>
        ///  버튼 설정정보를 통해서
        ///  버튼을 활성화 및 비활성화한다.
        /// </summary>
        private void setting(Popup popup, ButtonRef.Setting setting, bool enable)
        {
            //  할당
            popup.ButtonSet.BtnUpgrade.gameObject.SetActive(enable);
            popup.ButtonSet.BtnUpgrade.Button.gameObject.SetActive(enable);

            Vector3 pos = popup.ButtonSet.BtnUpgrade.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnUpgrade.transform.localPosition = pos;
        }


        public void Draw(PopupType popupType, Popup popup, Info info)
        {
            // 팝업에 맞는구조로 설정하기
            bool isSetted = Setting(popupType, popup, true);
            if (!isSetted)
            {
                return;
            }

            string btnName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_BtnUpgradeName_Upgrade");
            popup.ButtonSet.BtnUpgradeName.SetText(btnName, false);
            // The button starts disabled. Each early return below either keeps it disabled with a
            // reason key or, for sealed items, enables it directly.
            popup.ButtonSet.BtnUpgrade.Button.SetState(false, true);
            // 이벤트 핸들 할당
            popup.ButtonSet.BtnUpgrade.Button.Handler = new BtnUpgrade(info);
            // Any reason key left from an earlier item is cleared here, so an enabled button
            // carries no key.
            popup.ButtonSet.BtnUpgrade.Button.SetReturnKey(string.Empty);
            // 강화 불가능한 아이템 처리
            if (info.ItemFeature == null || info.ItemFeature.Equip == null || info.ItemFeature.Equip.DefaultFlyweight == null || info.ItemFeature.Base.Flyweight.Equip.Upgrade.Null)
            {
                // A missing link in the item's equipment data, or an upgrade entry marked Null,
                // counts as not upgradable. The || tests run left to right, so a null ItemFeature
                // or Equip stops the test before later members are read.
                popup.ButtonSet.BtnUpgrade.Button.SetReturnKey("ItemPopup_Upgrade_ImpossibleItem");
                return;
            }
            // Sealed items skip the later checks. They get the transmission label in place of the
            // upgrade label and are enabled right away.
            if (info.ItemFeature.Equip.IsSealed)
            {
                btnName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_BtnUpgradeName_Transmission");
                popup.ButtonSet.BtnUpgradeName.SetText(btnName, false);
                popup.ButtonSet.BtnUpgrade.Button.SetState(true, true);
                return;
            }
            //  '열정의 목걸이'는 강화 불가능
            if (info.ItemFeature.Base.Flyweight.Index == 11873)
            {
                // This single item index is refused by its index alone and gets its own message
                // key.
                popup.ButtonSet.BtnUpgrade.Button.SetReturnKey("ItemPopup_EventRing_NotUpgrade");
                return;
            }
            // For items without an infinite period, a nonzero TermDate is refused outright, while
            // a TermDate of 0 falls through to the expiry check.
            if (!info.ItemFeature.Period.IsInfinite)    // 기간제 아이템
            {
                if (info.ItemFeature.Period.TermDate != 0)
                {
                    popup.ButtonSet.BtnUpgrade.Button.SetReturnKey("ItemPopup_Upgrade_Not_Enable_Period_Item");
                    return;
                }
                else
                {
                    // Server time, converted to local time, is compared with EndTime. An EndTime
                    // one minute before it refuses the upgrade; an EndTime equal to it passes,
                    // because the test is strictly less than.
                    System.DateTime serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                    //  만료시간이 현재서버 시간보다 이전이면 '강화' 처리 불가능하도록 예외처리 되어야한다.
                    if (info.ItemFeature.Period.EndTime < serverTime)
                    {
                        popup.ButtonSet.BtnUpgrade.Button.SetReturnKey("ItemPopup_Upgrade_Expire_Period_Item");
                        return;
                    }
                }
            }
            // Reached only when no check returned: the button becomes pressable, keeps the upgrade
            // label and has the empty return key set earlier.
            popup.ButtonSet.BtnUpgrade.Button.SetState(true, true);
        }

        #endregion
    }
}
