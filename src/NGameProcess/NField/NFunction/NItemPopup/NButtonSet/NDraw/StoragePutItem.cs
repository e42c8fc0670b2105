/*
 * Shows and places the put-into-storage button of an item popup and attaches its click handler.
 * Setting hides the button and maps the popup type to a position setting: Default for Equip and
 * pet types, A for EquipCash, B for Consumable and Etc, C for Box and Package. The private setting
 * method applies visibility and the x and y position. Draw runs Setting with enable true and, only
 * when it returns true, assigns a new BtnStoragePutItem built from info.
 */
using ClientLogic.Table.NFlyweight.NItem;
using NGameProcess.NField.NFunction.NItemPopup.NStrategy;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStorage;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using static NGameObject.NControl.NItemPopup.Types;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    /// <summary>
    ///  아이템팝업의 창고에 넣기 버튼을 설정한다.
    /// </summary>
    public class StoragePutItem : IDraw
    {
        #region IDraw 멤버

        public bool Setting(PopupType popupType, Popup popup, bool enable)
        {
            //  초기화
            popup.ButtonSet.BtnStoragePutItem.gameObject       .SetActive(false);
            // Resetting first means the button is invisible for every type not listed below.
            popup.ButtonSet.BtnStoragePutItem.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip        ||
                popupType == PopupType.Pet          ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnStoragePutItem.Setting_Default_Type, enable);
                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnStoragePutItem.Setting_A_Type, enable);
                return true;
            }

            if (popupType == PopupType.Consumable   ||
                popupType == PopupType.Etc)
            {
                setting(popup, popup.ButtonSet.BtnStoragePutItem.Setting_B_Type, enable);
                return true;
            }

            if (popupType == PopupType.Box          ||
                popupType == PopupType.Package)
            {
                setting(popup, popup.ButtonSet.BtnStoragePutItem.Setting_C_Type, enable);
                return true;
            }

            // Unlisted popup types return false with the button hidden, which stops Draw before
            // the handler line.
            return false;
        }

        
        /// <summary>
        ///  버튼 설정정보를 통해서
        ///  버튼을 활성화 및 비활성화한다.
        /// </summary>
        private void setting(Popup popup, ButtonRef.Setting setting, bool enable)
        {
            //  할당
            popup.ButtonSet.BtnStoragePutItem.gameObject       .SetActive(enable);
            popup.ButtonSet.BtnStoragePutItem.Button.gameObject   .SetActive(enable);

            // The position is copied, only x and y are overwritten from the setting, and the copy
            // is assigned back, so z is kept.
            Vector3 pos = popup.ButtonSet.BtnStoragePutItem.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnStoragePutItem.transform.localPosition   = pos;
        }


        public void Draw(PopupType popupType, Popup popup, Info info)
        {
            //  팝업에 맞는
            //  구조로 설정하기
            bool isSetted = Setting(popupType, popup, true);
            // Without a matching type no handler is attached, so the hidden button keeps whatever
            // handler it had.
            if (!isSetted)
            {
                return;
            }

            //  이벤트 핸들 할당
            popup.ButtonSet.BtnStoragePutItem.Button.Handler = new BtnStoragePutItem(info);
        }

        #endregion
    }
}
