/*
 * Shows and places the take-out-of-storage button of an item popup and attaches its click handler.
 * Setting hides the button, then picks one of four position settings by popup type, with the same
 * grouping as the shop-sell drawer. The private setting method then applies visibility and the
 * local x and y. Draw enables the button through Setting and, if a type matched, attaches a
 * BtnStoragePopItem built from info; it does not look at info.ButtonType.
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
    ///  아이템팝업의 창고에서 꺼내기 버튼을 설정한다.
    /// </summary>
    public class StoragePopItem : IDraw
    {
        #region IDraw 멤버

        public bool Setting(PopupType popupType, Popup popup, bool enable)
        {
            //  초기화
            popup.ButtonSet.BtnStoragePopItem.gameObject       .SetActive(false);
            // Both the wrapper and the inner Button object are reset, so a previous popup's state
            // does not carry over when no type matches.
            popup.ButtonSet.BtnStoragePopItem.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip        ||
                popupType == PopupType.Pet          ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnStoragePopItem.Setting_Default_Type, enable);
                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnStoragePopItem.Setting_A_Type, enable);
                return true;
            }

            if (popupType == PopupType.Consumable   ||
                popupType == PopupType.Etc)
            {
                setting(popup, popup.ButtonSet.BtnStoragePopItem.Setting_B_Type, enable);
                return true;
            }

            if (popupType == PopupType.Box          ||
                popupType == PopupType.Package)
            {
                setting(popup, popup.ButtonSet.BtnStoragePopItem.Setting_C_Type, enable);
                return true;
            }

            // Any other popup type ends here with the button hidden, and Draw then returns before
            // a handler is created.
            return false;
        }

        
        /// <summary>
        ///  버튼 설정정보를 통해서
        ///  버튼을 활성화 및 비활성화한다.
        /// </summary>
        private void setting(Popup popup, ButtonRef.Setting setting, bool enable)
        {
            //  할당
            popup.ButtonSet.BtnStoragePopItem.gameObject       .SetActive(enable);
            popup.ButtonSet.BtnStoragePopItem.Button.gameObject   .SetActive(enable);

            // localPosition is a struct value, so it is copied out, changed and assigned back; z
            // is left as it was.
            Vector3 pos = popup.ButtonSet.BtnStoragePopItem.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnStoragePopItem.transform.localPosition   = pos;
        }


        public void Draw(PopupType popupType, Popup popup, Info info)
        {
            //  팝업에 맞는
            //  구조로 설정하기
            bool isSetted = Setting(popupType, popup, true);
            // A false result means the button was hidden, and no BtnStoragePopItem is attached to
            // it.
            if (!isSetted)
            {
                return;
            }

            //  이벤트 핸들 할당
            popup.ButtonSet.BtnStoragePopItem.Button.Handler = new BtnStoragePopItem(info);
        }

        #endregion
    }
}
