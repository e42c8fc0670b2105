/*
 * Sets up the item-info popup for a pet equipment item in the bag, with equip, drop, upgrade,
 * valuation and valuation-retry buttons on top of a BaseEquipSet. InitSetting runs before Open. It
 * hides all five buttons, wires their handlers plus the close handlers of the main popup and both
 * set-item sub-popups, and pushes the close button onto StackBackButton. For the Default open
 * type, Open fills the shared view through PetEquipInfo.BasePopupSetting and shows the
 * period-expiry text. It then decides which buttons are visible and enabled from the focused
 * item's equip data. Other open types return false with every button still hidden.
 */
using Logic.NFeature;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupBagInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;
using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPetEquip;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet
{
    public class BagPetEquipSet : ISet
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

            // Every button starts hidden. SettingButton_Default shows four of them again, and the
            // retry button appears only when the item is already valued.
            this.BtnEquip.gameObject.SetActive(false);
            this.BtnDrop.gameObject.SetActive(false);
            this.BtnUpgrade.gameObject.SetActive(false);
            this.BtnValuation.gameObject.SetActive(false);
            this.BtnValuationRetry.gameObject.SetActive(false);

            this.BaseEquipSet.BtnClose.Handler = new Close();
            this.BaseEquipSet.SingleItem.SetItemPopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup.BtnClose();
            this.BaseEquipSet.ComparedItem.SetItemPopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup.BtnClose();
            this.BtnEquip.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPetEquip.BtnEquip();
            this.BtnDrop.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPetEquip.BtnDrop(BtnDrop);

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
            // The shared view is filled first and the expiry label is set afterwards, so
            // SetPeriodExpireRemainTime decides the label's final state.
            PetEquipInfo.BasePopupSetting(this.BaseEquipSet, bagInfo);
            SetPeriodExpireRemainTime(bagInfo);
        }

        /// <summary>
        /// 장비정보 팝업에서 기간제 아이템의 만료 기한 표시
        /// </summary>
        /// <param name="bagInfo"></param>
        private void SetPeriodExpireRemainTime(PopupBagInfo bagInfo)
        {
            // The label is disabled up front so that both early returns below leave it hidden.
            this.BaseEquipSet.SingleItem.ExpireRemainTime.Disable();

            if (null == bagInfo.FocusItem)
            {
                return;
            }

            string message;
            // GetPeriodText returns whether the item is periodic and writes the remaining-time
            // text to message. The text is shown only when it returns true.
            bool isPeriodic = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(bagInfo.FocusItem, out message);
            if (false == isPeriodic)
            {
                // 기간제 아님.
                return;
            }

            this.BaseEquipSet.SingleItem.ExpireRemainTime.Enable();
            this.BaseEquipSet.SingleItem.ExpireRemainTime.SetText(message, false);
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
        /// This method relies on FocusItem being set, because it reads FocusItem.Equip without a
        /// null check. Equip, drop, upgrade and valuation are shown first. The branches below then
        /// mostly change only enabled states; the exception is an already valued item, which swaps
        /// the valuation button for the retry button.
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
                // When upgrade is also disabled, a non-equipment item returns before the equip and
                // upgrade rules at the end run. Equip and drop therefore keep whatever state they
                // already had.
                this.BtnValuation.SetState(false, true);
                // @end

                return;
            }

            var BtnUpgradeTextLabelInActive = this.BtnUpgrade.Basic.GetComponent<CUIText>();
            var BtnUpgradeTextLabelActive = this.BtnUpgrade.Active.GetComponent<CUIText>();
            // Unsealed and sealed items differ in three ways: whether valuation can be enabled,
            // whether equip is enabled, and whether the upgrade button carries the upgrade label
            // or the transmission label.
            if (false == bagInfo.FocusItem.Equip.IsSealed)
            {
                /* ButtonSetting */
                this.BtnValuation.SetState(true, true);

                // Valuation is enabled and then turned back off when the item's flyweight has no
                // potential data. Otherwise, an item that already has a valuation hides the
                // valuation button and shows an enabled retry button instead.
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
                // The same message goes on both the basic and the active label of the upgrade
                // button, so it reads the same in either state.
                BtnUpgradeTextLabelInActive.SetText(message, false);
                BtnUpgradeTextLabelActive.SetText(message, false);
            }
            else
            {
                /* 귀속되어 있음 */
                this.BtnValuation.SetState(false, true);
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Starforce_Transmission_Button");
                BtnUpgradeTextLabelInActive.SetText(message, false);
                BtnUpgradeTextLabelActive.SetText(message, false);
            }

            /* ButtonSetting */
            this.BtnEquip.SetState(false == bagInfo.FocusItem.Equip.IsSealed, true); // * 귀속된 아이템은 장착버튼이 없습니다.

            var default_combination = false;
            // Upgrade is enabled only when all three conditions hold: a default flyweight exists,
            // it has a Next entry, and the base flyweight has upgrade data. A sealed item that
            // meets these keeps upgrade enabled under the transmission label.
            if (bagInfo.FocusItem.Equip.DefaultFlyweight != null && bagInfo.FocusItem.Equip.DefaultFlyweight.Next != null && !bagInfo.FocusItem.Base.Flyweight.Equip.Upgrade.Null)
            {
                default_combination = true;
            }
            this.BtnUpgrade.SetState(default_combination, true);
            // @end
        }
    }
}
