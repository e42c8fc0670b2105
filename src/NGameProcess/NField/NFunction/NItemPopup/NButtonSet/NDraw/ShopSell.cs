/*
 * Shows and places the shop-sell button of an item popup, then gives it a click handler. Setting
 * first hides the button and its inner Button object. It then maps the popup type to one of four
 * position settings on the button reference and lets setting apply visibility and position: Equip,
 * Pet and PetEquip use Setting_Default_Type, EquipCash uses Setting_A_Type, Consumable and Etc use
 * Setting_B_Type, and Box and Package use Setting_C_Type. Draw calls Setting with enable true and
 * attaches a handler only when a type matched, choosing the handler from info.ButtonType.
 */
using ClientLogic.Table.NFlyweight.NItem;
using NGameProcess.NField.NFunction.NItemPopup.NStrategy;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using static NGameObject.NControl.NItemPopup.Types;
using UnityEngine;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    /// <summary>
    ///  아이템팝업의 판매하기 버튼을 설정한다.
    /// </summary>
    public class ShopSell : IDraw
    {
        #region IDraw 멤버

        public bool Setting(PopupType popupType, Popup popup, bool enable)
        {
            //  초기화
            popup.ButtonSet.BtnShopSell.gameObject    .SetActive(false);
            // Both objects are hidden before any type is tested, so an unmatched popup type leaves
            // the button hidden when false is returned.
            popup.ButtonSet.BtnShopSell.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip        ||
                popupType == PopupType.Pet          ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnShopSell.Setting_Default_Type, enable);
                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnShopSell.Setting_A_Type, enable);
                return true;
            }

            if (popupType == PopupType.Consumable   ||
                popupType == PopupType.Etc)
            {
                setting(popup, popup.ButtonSet.BtnShopSell.Setting_B_Type, enable);
                return true;
            }

            if (popupType == PopupType.Box          ||
                popupType == PopupType.Package)
            {
                setting(popup, popup.ButtonSet.BtnShopSell.Setting_C_Type, enable);
                return true;
            }

            // No listed type matched, so the button stays hidden; Draw reads this false and skips
            // handler assignment.
            return false;
        }

        
        /// <summary>
        ///  버튼 설정정보를 통해서
        ///  버튼을 활성화 및 비활성화한다.
        /// </summary>
        private void setting(Popup popup, ButtonRef.Setting setting, bool enable)
        {
            //  할당
            popup.ButtonSet.BtnShopSell.gameObject       .SetActive(enable);
            popup.ButtonSet.BtnShopSell.Button.gameObject   .SetActive(enable);

            // Only x and y come from the setting. The Vector3 is read, edited and written back as
            // a whole, so z keeps its current local value.
            Vector3 pos = popup.ButtonSet.BtnShopSell.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnShopSell.transform.localPosition   = pos;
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
            //  일반 판매
            if (info.ButtonType == ButtonType.Shop_Metho_Sell)
            {
                // A plain sell gets BtnSell and the page-move sell below gets BtnSellPageMove;
                // both are built from the same info.
                popup.ButtonSet.BtnShopSell.Button.Handler = new BtnSell(info);
                return;
            }

            //  이벤트 핸들 할당
            //  페이지 출력 판매
            if (info.ButtonType == ButtonType.Shop_Metho_Sell_PageMove)
            {
                popup.ButtonSet.BtnShopSell.Button.Handler = new BtnSellPageMove(info);
                return;
            }
        }

        #endregion
    }
}
