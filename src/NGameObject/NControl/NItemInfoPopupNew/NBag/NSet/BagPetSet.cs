/*
 * Sets up the item-info popup for a pet item in the bag. It shares its button rules with the pet
 * equipment set, but adds a comparison item and switches an open suit window to its pet view.
 * InitSetting hides the five action buttons, wires their handlers together with the close,
 * compare-left and compare-right buttons, and pushes the close button onto StackBackButton. For
 * the Default open type, Open first picks the item to compare against and fills the shared view
 * through EquipInfo.BasePopupSetting. It then moves a visible suit window to its pet group and
 * sets the buttons from the focused item. Other open types return false.
 */
using System.Collections.Generic;

using Logic.NFeature;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using NGameObject.NControl.NTransactionSet;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupBagInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet
{
    public class BagPetSet : ISet
    {
        public BaseEquipSet BaseEquipSet;
        public CUIButton BtnEquip;
        public CUIButton BtnDrop;
        public CUIButton BtnUpgrade;
        public CUIButton BtnValuation;
        public CUIButton BtnValuationRetry;

        public override void InitSetting(InfoData infoData)
        {
            var item = infoData as PopupBagInfo;

            this.BtnEquip.gameObject.SetActive(false);
            this.BtnDrop.gameObject.SetActive(false);
            this.BtnUpgrade.gameObject.SetActive(false);
            this.BtnValuation.gameObject.SetActive(false);
            this.BtnValuationRetry.gameObject.SetActive(false);

            this.BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();
            this.BaseEquipSet.SingleItem.SetItemPopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup.BtnClose();
            // Of the two pet sets, only this one assigns handlers to the compared item's left and
            // right buttons.
            this.BaseEquipSet.ComparedItem.LeftButton.Handler = new BtnComparedLeft();
            this.BaseEquipSet.ComparedItem.RightButton.Handler = new BtnComparedRight();
            this.BaseEquipSet.ComparedItem.SetItemPopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup.BtnClose();
            this.BtnEquip.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet.BtnEquip();
            this.BtnDrop.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet.BtnDrop(BtnDrop);

            this.BtnUpgrade.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnUpgrade();
            this.BtnValuation.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnValuation();
            this.BtnValuationRetry.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnValuationRetry();

            StackBackButton.Push(this.BaseEquipSet.BtnClose);
        }

        public override bool Open(InfoData infoData)
        {
            var item = infoData as PopupBagInfo;

            var openType = (BagInfo.OpenType)item.OpenType;
            switch (openType)
            {
            case BagInfo.OpenType.Default:
                SettingBasePopup(item);
                SettingButton(item);
                break;
            default:
                return false;
            }

            return true;
        }

        public override void MultipleOpen(InfoData infoData)
        {
        }
        public override void MultipleClose()
        {
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
            this.BaseEquipSet.ValuationEffectUpdate(this.BtnValuation, this.BtnValuationRetry, infoData);
        }

        private void SettingBasePopup(PopupBagInfo bagInfo)
        {
            var openType = (BagInfo.OpenType)bagInfo.OpenType;
            switch (openType)
            {
            case BagInfo.OpenType.Default:
                this.SettingBasePopup_Default(bagInfo);
                break;
            }
        }

        private void SettingBasePopup_Default(PopupBagInfo bagInfo)
        {
            /* 비교 대상 장비 찾기 */
            // 1. 현재 선택된 비교 장비
            // 2. 첫번째 슬롯
            Logic.NFeature.Item comparedItem = bagInfo.FocusComparedItem;
            // When nothing is already chosen for comparison, the item in the first slot yielded by
            // PetDeck.SlotTree.Values is used. The loop always stops after that one slot, so an
            // empty first slot leaves comparedItem null. The choice is written back to bagInfo so
            // that BasePopupSetting reads the same item.
            if (null == comparedItem)
            {
                foreach (var slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values) // @desc 첫번째 슬롯에서만 들어와집니다.
                {
                    if (null == comparedItem)
                    {
                        comparedItem = slot.item;
                        break;
                    }
                }
            }
            bagInfo.FocusComparedItem = comparedItem;
            // @end

            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.BasePopupSetting(this.BaseEquipSet, bagInfo);
            SetSuitPopup(bagInfo);
        }

        /// <summary>
        /// This does nothing unless the suit and its control exist and the pet group is active in
        /// the hierarchy. Otherwise it selects the pet tab, hides the equipment, cash equipment,
        /// info, jewel and swap parts, shows the pet group and selects a pet deck slot.
        /// </summary>
        private void SetSuitPopup(PopupBagInfo bagInfo)
        {
            // @desc. LuaState.cs=>BaggageHelper.cs=>CachedLinkMessage.Invoke()에서 수트 팝업 정리를 해주지만 
            //// 그 외의 경우 전시, 메일 등등 장비정보 팝업을 감지 할 수 없으므로 직접 예외처리를 해줍니다.
            if (null == NGameObject.NObject.Static.Instance.Field.Suit || null == NGameObject.NObject.Static.Instance.Field.Suit.Control)
            {
                return;
            }
            var petGroup = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
            if (false == petGroup.gameObject.activeInHierarchy)
            {
                return;
            }
            // The tab code is stored as the enum's name string, while the tab control takes the
            // same enum value as an int.
            NGameObject.NObject.Static.Instance.Field.Suit.SelectedSuitTabCode = NTransactionSet.Suit.ETab.Pet.ToString();
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.Tab.Change((int)NTransactionSet.Suit.ETab.Pet); // 탭 비활성 초기화
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.EquipGroup.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.CashEquipGroup.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.gameObject.SetActive(false);
            petGroup.gameObject.SetActive(true);
            // This finds the first unused slot offset. The counter starts at 0 and rises by one
            // for each slot whose offset is not above it, stopping at the first gap. For offsets
            // 0, 1, 3 in that order it yields 2; for 0, 1, 2 it yields 3; with no slots it stays
            // 0. The result depends on the order in which SlotTree.Values returns slots.
            byte slotOffset = 0;
            foreach (var slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (slotOffset < slot.offset)
                {
                    break;
                }
                ++slotOffset;
            }
            // An offset at or past SlotMax wraps to 0. For example, when every slot below SlotMax
            // is filled, the first tab is selected.
            if (slotOffset >= (byte)NGameObject.NControl.NTransactionSet.Pet.ETab.SlotMax)
            {
                slotOffset = 0;
            }
            // The same offset drives the selected tab, the slot tab control and the deck slot
            // reset, which keeps the three in step.
            petGroup.SelectedTab = (NGameObject.NControl.NTransactionSet.Pet.ETab)slotOffset;
            petGroup.SlotTab.Change(slotOffset);
            NGameProcess.NField.NFunction.Pet.ResetPetDeckSlot(slotOffset);
        }

        private void SettingButton(PopupBagInfo bagInfo)
        {
            var openType = (BagInfo.OpenType)bagInfo.OpenType;
            switch (openType)
            {
            case BagInfo.OpenType.Default:
                this.SettingButton_Default(bagInfo);
                break;
            }
        }

        /// <summary>
        /// These are the same button rules as in the pet equipment set. The method relies on
        /// FocusItem being set, shows equip, drop, upgrade and valuation, and then enables or
        /// disables them by equip data, sealing, potential data and valuation state.
        /// </summary>
        private void SettingButton_Default(PopupBagInfo bagInfo)
        {
            /* ButtonSetting */
            this.BtnEquip.gameObject.SetActive(true);
            this.BtnDrop.gameObject.SetActive(true);
            this.BtnUpgrade.gameObject.SetActive(true);
            this.BtnValuation.gameObject.SetActive(true);
            // @end

            if (null == bagInfo.FocusItem.Equip)
            {
                /* 장비가 아님. */
                this.BtnUpgrade.SetState(false, true);
                // For a non-equipment item, the return skips the equip-state and upgrade steps at
                // the end, so equip and drop keep their earlier state.
                this.BtnValuation.SetState(false, true);
                // @end

                return;
            }

            var BtnUpgradeTextLabelInActive = this.BtnUpgrade.Basic.GetComponent<CUIText>();
            var BtnUpgradeTextLabelActive = this.BtnUpgrade.Active.GetComponent<CUIText>();
            if (false == bagInfo.FocusItem.Equip.IsSealed)
            {
                /* ButtonSetting */
                this.BtnValuation.SetState(true, true);

                // With no potential data, valuation stays disabled. If the item is already valued,
                // the valuation button is hidden and an enabled retry button is shown in its
                // place.
                var default_bless_upgrade = bagInfo.FocusItemFlyweight.Equip.Potential.Null;
                if (default_bless_upgrade)
                {
                    this.BtnValuation.SetState(false, true);
                }
                else if (bagInfo.FocusItem.Equip.GetValued())
                {
                    // @desc 감정이 이미 되어 있으면 등록이 아니라 재등록 해야합니다.
                    this.BtnValuation.gameObject.SetActive(false);
                    this.BtnValuationRetry.gameObject.SetActive(true);
                    this.BtnValuationRetry.SetState(true, true);
                }
                // @end

                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Starforce_Upgrade_Button");
                BtnUpgradeTextLabelInActive.SetText(message, false);
                BtnUpgradeTextLabelActive.SetText(message, false);
            }
            else
            {
                /* 귀속되어 있음 */
                this.BtnValuation.SetState(false, true);
                // A sealed item gets the transmission label on the upgrade button instead of the
                // upgrade label, and valuation stays off.
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Starforce_Transmission_Button");
                BtnUpgradeTextLabelInActive.SetText(message, false);
                BtnUpgradeTextLabelActive.SetText(message, false);
            }

            /* ButtonSetting */
            this.BtnEquip.SetState(false == bagInfo.FocusItem.Equip.IsSealed, true); // * 귀속된 아이템은 장착버튼이 없습니다.

            // Upgrade needs a default flyweight, a Next entry on it, and upgrade data on the base
            // flyweight. Missing any one of them leaves upgrade disabled, whether the item is
            // sealed or not.
            var default_combination = false;
            if (bagInfo.FocusItem.Equip.DefaultFlyweight != null && bagInfo.FocusItem.Equip.DefaultFlyweight.Next != null && !bagInfo.FocusItem.Base.Flyweight.Equip.Upgrade.Null)
            {
                default_combination = true;
            }
            this.BtnUpgrade.SetState(default_combination, true);
            // @end
        }
    }
}
