/*
 * Shows and places the unequip button for equipment and pet popups and attaches the handler that
 * matches the popup type. Setting recognises only Equip, Pet and PetEquip, which use
 * Setting_Default_Type, and EquipCash, which uses Setting_A_Type. Every other type leaves the
 * button hidden and returns false. Draw then picks one of three handlers: BtnUnEquip_Equip for
 * Equip and EquipCash, BtnUnEquip_Pet for Pet, and BtnUnEquip_PetEquip for PetEquip.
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

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    /// <summary>
    ///  아이템팝업의 장착해제 버튼을 설정한다.
    /// </summary>
    public class UnEquip : IDraw
    {
        #region IDraw 멤버

        public bool Setting(PopupType popupType, Popup popup, bool enable)
        {
            //  초기화
            popup.ButtonSet.BtnUnEquip.gameObject       .SetActive(false);
            // The button is hidden before the type test, so consumable, box and other popups show
            // no unequip button.
            popup.ButtonSet.BtnUnEquip.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip        ||
                popupType == PopupType.Pet          ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnUnEquip.Setting_Default_Type, enable);
                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnUnEquip.Setting_A_Type, enable);
                return true;
            }

            // Returning false tells Draw to skip handler assignment.
            return false;
        }

        
        /// <summary>
        ///  버튼 설정정보를 통해서
        ///  버튼을 활성화 및 비활성화한다.
        /// </summary>
        private void setting(Popup popup, ButtonRef.Setting setting, bool enable)
        {
            //  할당
            popup.ButtonSet.BtnUnEquip.gameObject       .SetActive(enable);
            popup.ButtonSet.BtnUnEquip.Button.gameObject   .SetActive(enable);


            // Only x and y are replaced from the setting; z stays at the button's current local
            // value.
            Vector3 pos = popup.ButtonSet.BtnUnEquip.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnUnEquip.transform.localPosition   = pos;
        }


        public void Draw(PopupType popupType, Popup popup, Info info)
        {
            //  팝업에 맞는
            //  구조로 설정하기
            bool isSetted = Setting(popupType, popup, true);
            if (!isSetted)
            {
                return;
            }

            //  이벤트 핸들 할당
            if (popupType == PopupType.Equip    ||
                popupType == PopupType.EquipCash)
            {
                // Equip and EquipCash use different positions but share the same handler, which is
                // given info.
                popup.ButtonSet.BtnUnEquip.Button.Handler = new BtnUnEquip_Equip(info);
                return;
            }

            if (popupType == PopupType.Pet)
            {
                popup.ButtonSet.BtnUnEquip.Button.Handler   = new BtnUnEquip_Pet(info);
                return;
            }

            if (popupType == PopupType.PetEquip)
            {
                // Unlike the other two handlers, this one is constructed without info.
                popup.ButtonSet.BtnUnEquip.Button.Handler   = new BtnUnEquip_PetEquip();
                return;
            }
        }

        #endregion
    }
}
