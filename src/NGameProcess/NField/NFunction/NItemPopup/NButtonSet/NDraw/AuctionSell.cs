/*
 * Lays out the auction sell button of an item popup for the current popup type and then attaches a
 * sell handler carrying the item info. The public Setting resets the button to hidden before
 * choosing the Default, A, B or C layout. The private setting turns the button on and moves it.
 * Draw wires the handler only after Setting reports a supported type.
 */
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class AuctionSell : IDraw
    {

        /// <summary>
        /// Order matters: hiding first means a popup reused with an unsupported type does not keep
        /// the button from an earlier layout. Box and Package share the C layout.
        /// </summary>
        public bool Setting(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {

            popup.ButtonSet.BtnAuctionSell.gameObject.SetActive(false);
            popup.ButtonSet.BtnAuctionSell.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip ||
                popupType == PopupType.Pet ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnAuctionSell.Setting_Default_Type, enable);

                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnAuctionSell.Setting_A_Type, enable);

                return true;
            }

            if (popupType == PopupType.Consumable ||
                popupType == PopupType.Etc)
            {
                setting(popup, popup.ButtonSet.BtnAuctionSell.Setting_B_Type, enable);

                return true;
            }

            if (popupType == PopupType.Box ||
                popupType == PopupType.Package)
            {
                setting(popup, popup.ButtonSet.BtnAuctionSell.Setting_C_Type, enable);

                return true;
            }

            return false;
        }

        private void setting(NGameObject.NControl.NItemPopup.Popup popup,
            NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting,
            bool enable)
        {
			popup.ButtonSet.BtnAuctionSell.gameObject.SetActive(enable);
            popup.ButtonSet.BtnAuctionSell.Button.gameObject.SetActive(enable);

            // Only x and y come from the layout. z is kept from the current transform.
            UnityEngine.Vector3 pos = popup.ButtonSet.BtnAuctionSell.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnAuctionSell.transform.localPosition = pos;
        }

        public void Draw(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool check = Setting(popupType, popup, true);

            if (!check)
            {
                return;
            }

            // The handler receives info, so it refers to the item this popup was drawn for.
            popup.ButtonSet.BtnAuctionSell.Button.Handler = new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NAuction.BtnAuctionSell(info);
        }

    }
}
