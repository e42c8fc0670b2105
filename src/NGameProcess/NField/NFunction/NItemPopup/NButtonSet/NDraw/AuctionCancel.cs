/*
 * Shows the auction cancel button of an item popup and places it according to the popup type,
 * using the same four groups as the buy and sell buttons. Setting hides the button first, then
 * applies the matching stored layout through the private setting. Draw uses the result to decide
 * whether to attach a handler. The handler is built without the item info, unlike the buy and sell
 * handlers.
 */
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class AuctionCancel : IDraw
    {

        /// <summary>
        /// True only for the ten listed types. On false the button stays hidden from the first two
        /// lines. Calling this with enable false hides the button but still moves it to its layout.
        /// </summary>
        public bool Setting(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {

            popup.ButtonSet.BtnAuctionCancel.gameObject.SetActive(false);
            popup.ButtonSet.BtnAuctionCancel.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip ||
                popupType == PopupType.Pet ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnAuctionCancel.Setting_Default_Type, enable);

                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnAuctionCancel.Setting_A_Type, enable);

                return true;
            }

            // For example, PopupType.Etc takes Setting_B_Type's PosX and PosY.
            if (popupType == PopupType.Consumable ||
                popupType == PopupType.Etc)
            {
                setting(popup, popup.ButtonSet.BtnAuctionCancel.Setting_B_Type, enable);

                return true;
            }

            if (popupType == PopupType.Box ||
                popupType == PopupType.Package)
            {
                setting(popup, popup.ButtonSet.BtnAuctionCancel.Setting_C_Type, enable);

                return true;
            }

            return false;
        }

        private void setting(NGameObject.NControl.NItemPopup.Popup popup,
            NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting,
            bool enable)
        {
            popup.ButtonSet.BtnAuctionCancel.gameObject.SetActive(enable);
            popup.ButtonSet.BtnAuctionCancel.Button.gameObject.SetActive(enable);

            // The struct copy is needed because localPosition returns a value; writing back the
            // whole vector keeps z unchanged.
            UnityEngine.Vector3 pos = popup.ButtonSet.BtnAuctionCancel.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnAuctionCancel.transform.localPosition = pos;
        }

        public void Draw(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool check = Setting(popupType, popup, true);

            if (!check)
            {
                return;
            }

            // Reached only when Setting matched a type, so an unsupported type never gets a
            // handler from this call.
            popup.ButtonSet.BtnAuctionCancel.Button.Handler = new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NAuction.BtnAuctionCancel();
        }

    }
}
