/*
 * Lays out the ability list inside an item popup. Setting hides the list, then shows it with the
 * default layout set for Equip, Pet and PetEquip or with the A-type set for EquipCash. It applies
 * clip size, position and item start position, then resets and sorts the list. Draw first applies
 * that layout. When the item carries shop data with a non-null EventCountLimit, Draw lays the list
 * out again with the alternate Default_A_Type or A_A_Type set for the same popup type.
 */
using System;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NItemPopup.NContentsSet.NDraw
{
    public class AbilityList_A_Type : IDraw
    {
        #region DrawList.IDraw
        public bool Setting(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {
            // Hidden first, so popup types outside the four handled ones leave the list hidden and
            // Setting returns false.
            popup.PopupSet.AbilityListRef.AbilityList.gameObject.SetActive(false);

            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Equip ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Pet ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip)
            {
                setting(popup, popup.PopupSet.AbilityListRef.SettingContents_A.Setting_Default_Type, enable);
                return true;
            }
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash)
            {
                setting(popup, popup.PopupSet.AbilityListRef.SettingContents_A.Setting_A_Type, enable);
                return true;
            }
            return false;
        }
        private void setting(NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.AbilityListRef.Setting setting, bool enable)
        {
            popup.PopupSet.AbilityListRef.AbilityList.gameObject.SetActive(enable);

            // In the panel's base clip region, z holds the width and w holds the height, so only
            // the size changes and the clip centre in x and y is kept.
            Vector4 scrollView_ClipRange = popup.PopupSet.AbilityListRef.AbilityList.ScrollView.panel.baseClipRegion;
            scrollView_ClipRange.w = setting.ScrollView_Height;
            scrollView_ClipRange.z = setting.ScrollView_Width;
            popup.PopupSet.AbilityListRef.AbilityList.ScrollView.panel.baseClipRegion = scrollView_ClipRange;
            // The scroll view is moved back to the origin so an offset left from earlier scrolling
            // does not carry over to the new layout.
            popup.PopupSet.AbilityListRef.AbilityList.ScrollView.transform.localPosition = Vector3.zero;

            Vector3 vector = popup.PopupSet.AbilityListRef.AbilityList.transform.localPosition;
            vector.x = setting.PosX;
            vector.y = setting.PosY;
            popup.PopupSet.AbilityListRef.AbilityList.transform.localPosition = vector;

            Vector2 startLocalPosition = popup.PopupSet.AbilityListRef.AbilityList.StartLocalPosition;
            startLocalPosition.x = setting.ItemStartPosX;
            startLocalPosition.y = setting.ItemStartPosY;
            popup.PopupSet.AbilityListRef.AbilityList.StartLocalPosition = startLocalPosition;

            // The list is reset and re-sorted after the start position changes, so its items are
            // placed from the new start point.
            popup.PopupSet.AbilityListRef.AbilityList.ResetPosition();
            popup.PopupSet.AbilityListRef.AbilityList.Sort();
        }
        public void Draw(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool success = Setting(popupType, popup, true);
            if (!success) return;

            // Any missing piece of shop data returns here, and the layout stays the one Setting
            // just applied.
            if (info.ContentsData == null) return;
            if (info.ContentsData.Shop == null) return;
            if (info.ContentsData.Shop.ShopItemFlyweight == null) return;
            if (info.ContentsData.Shop.ShopItemFlyweight.EventCountLimit.Null) return;

            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Equip ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Pet ||
                popupType == NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip)
            {
                // The whole layout routine runs a second time here, including ResetPosition and
                // Sort, and the new layout set replaces the values Setting applied.
                setting(popup, popup.PopupSet.AbilityListRef.SettingContents_A.Setting_Default_A_Type, true);
                return;
            }
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash)
            {
                setting(popup, popup.PopupSet.AbilityListRef.SettingContents_A.Setting_A_A_Type, true);
                return;
            }
        }
        #endregion
    }
}
