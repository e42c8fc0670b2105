/*
 * Shows the popup's auction buy button, places it by popup type and gives it a click handler built
 * from the item info. Draw calls Setting with enable true. Setting hides the button, then picks
 * one of four stored layouts by type, and the private setting applies visibility and position. Any
 * type outside the four groups leaves the button hidden, and Draw then returns without assigning a
 * handler.
 */
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class AuctionBuy : IDraw
    {

        /// <summary>
        /// Returns whether the type has a layout. The first group that matches wins. Because the
        /// button is hidden first, an unmatched type ends hidden, and so does a matched type when
        /// enable is false, though it is still moved.
        /// </summary>
        public bool Setting(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {

            popup.ButtonSet.BtnAuctionBuy.gameObject.SetActive(false);
            popup.ButtonSet.BtnAuctionBuy.Button.gameObject.SetActive(false);

            // For example, PopupType.Pet falls in this group and uses Setting_Default_Type.
            if (popupType == PopupType.Equip ||
                popupType == PopupType.Pet ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnAuctionBuy.Setting_Default_Type, enable);

                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnAuctionBuy.Setting_A_Type, enable);

                return true;
            }

            if (popupType == PopupType.Consumable ||
                popupType == PopupType.Etc)
            {
                setting(popup, popup.ButtonSet.BtnAuctionBuy.Setting_B_Type, enable);

                return true;
            }

            if (popupType == PopupType.Box ||
                popupType == PopupType.Package)
            {
                setting(popup, popup.ButtonSet.BtnAuctionBuy.Setting_C_Type, enable);

                return true;
            }

            return false;
        }

        private void setting(NGameObject.NControl.NItemPopup.Popup popup,
            NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting,
            bool enable)
        {
            popup.ButtonSet.BtnAuctionBuy.gameObject.SetActive(enable);
            popup.ButtonSet.BtnAuctionBuy.Button.gameObject.SetActive(enable);

            // Vector3 is a struct, so the position is copied, its x and y replaced and the copy
            // written back. z keeps its current value.
            UnityEngine.Vector3 pos = popup.ButtonSet.BtnAuctionBuy.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnAuctionBuy.transform.localPosition = pos;
        }

        public void Draw(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool check = Setting(popupType, popup, true);

            if (!check)
            {
                return;
            }

            popup.ButtonSet.BtnAuctionBuy.Button.Handler = new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NAuction.BtnAuctionBuy(info);
        }

    }
}
