/*
 * Shows the item information popup for one entry in the transmission item selection list. On
 * release it takes the button stored in UIBase's Temp, finds the ListItem above it and makes that
 * entry's item the popup's FocusItem. It reads the item's equip info using its Equip.Count and
 * shows it as a storage item. It then disables the popup's equip, unequip, valuation,
 * re-valuation, upgrade, drop and withdraw buttons, so the popup only displays the item from this
 * list.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NItemSelect
{
    using UnityEngine;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NObject.NField.NControl.NItemInfoPopup;
    using NGameObject.NControl;
    using NGameObject.NControl.NMainInterface;
    using NGameObject.NObject.NField.NControl.NStarforceTransmission;
    using NGameObject.NControl.NStarforceTransmission;

    /// <summary>
    /// 강화할 아이템 정보
    /// </summary>
    public class ItemInfo : NBase.NObject.IHandler
    {
        public ItemInfo()
        {
        }

        #region IHandler

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // 아이템 정보 팝업
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup object is fetched before the button check, but nothing is changed on it
            // unless a button is stored.
            var child = field.ItemInfoPopup;

            // 포인터 버튼
            UIBase.NComponent.CUIButton uiButton = UIBase.NComponent.Static.Instance.Temp;
            // With no button in Temp there is no list entry to read, so the handler returns before
            // the popup is enabled.
            if (null == uiButton)
            {
                return;
            }

            // 아이템 정보 팝업창 활성화
            child.Control.Enable(true);

            // 버튼 아이템
            ListItem uiItem = uiButton.GetComponentInParent<ListItem>();

            // 밸류
            child.FocusItem = uiItem.LogicItem;

            // 아이템 인포
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(uiItem.LogicItem, uiItem.LogicItem.Equip.Count);

            // 아이템 정보 팝업
            NFunction.NUI.NItemInfoPopup.EquipInfo.ShowStorageItemInfo(itemInfo);

            // 착용 버튼 비활성화
            child.Control.EquipInfoPopupSet.EquipButton.Disable();
            // 해제 버튼 비활성화
            child.Control.EquipInfoPopupSet.UnEquipButton.Disable();
            // 감정 버튼 비활성화
            child.Control.EquipInfoPopupSet.ValuationButton.Disable();
            // 재감정 버튼 비활성화
            child.Control.EquipInfoPopupSet.ValuationRetryButton.Disable();
            // 강화 버튼 비활성화
            child.Control.EquipInfoPopupSet.UpgradeButton.Disable();
            // 버리기 버튼 비활성화
            child.Control.EquipInfoPopupSet.DropButton.Disable();
            // 인벤토리 이동 버튼 비활성화
            child.Control.EquipInfoPopupSet.WithdrawButton.Disable();
        }

        #endregion
    }
}
