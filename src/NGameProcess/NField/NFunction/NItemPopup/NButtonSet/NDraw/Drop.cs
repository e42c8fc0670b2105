/*
 * Shows the drop button for equipment, pet, pet-equipment and cash-equipment popups and places it
 * with the Default or A layout. Setting hides the button first and reports whether the type is
 * supported. Draw then checks where the item is listed. Only SuitBag_Bag contents get a drop
 * handler and SetState(true, true). Any other contents get SetState(false, true) and no handler.
 */
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class Drop : IDraw
    {

        /// <summary>
        /// Consumable, Etc, Box and Package are not listed, so they return false and the button
        /// stays hidden, unlike the auction buttons, which cover those types.
        /// </summary>
        public bool Setting(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {

            popup.ButtonSet.BtnDrop.gameObject.SetActive(false);
            popup.ButtonSet.BtnDrop.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Equip ||
                popupType == PopupType.Pet ||
                popupType == PopupType.PetEquip)
            {
                setting(popup, popup.ButtonSet.BtnDrop.Setting_Default_Type, enable);

                return true;
            }

            if (popupType == PopupType.EquipCash)
            {
                setting(popup, popup.ButtonSet.BtnDrop.Setting_A_Type, enable);

                return true;
            }

            return false;
        }

        private void setting(NGameObject.NControl.NItemPopup.Popup popup,
            NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting,
            bool enable)
        {
            popup.ButtonSet.BtnDrop.gameObject.SetActive(enable);
            popup.ButtonSet.BtnDrop.Button.gameObject.SetActive(enable);

            // The copy-modify-assign step is required because Vector3 is a struct; z is left
            // unchanged.
            UnityEngine.Vector3 pos = popup.ButtonSet.BtnDrop.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnDrop.transform.localPosition = pos;
        }

        public void Draw(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool check = Setting(popupType, popup, true);

            if (!check)
            {
                return;
            }

            // For example, an Equip popup whose ContentsType is not SuitBag_Bag shows the button
            // at its default position and gets SetState(false, true), but no new handler.
            if(info.ContentsType != NGameObject.NControl.NItemPopup.Types.ContentsType.SuitBag_Bag)
            {
                popup.ButtonSet.BtnDrop.Button.SetState(false, true);

                return;
            }

            popup.ButtonSet.BtnDrop.Button.Handler = new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnDrop(info);

            popup.ButtonSet.BtnDrop.Button.SetState(true, true);
        }

    }
}
