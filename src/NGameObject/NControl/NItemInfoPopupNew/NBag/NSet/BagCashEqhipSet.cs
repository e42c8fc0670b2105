/*
 * Item info popup set for cash equipment opened from the bag. InitSetting hides the equip, drop,
 * upgrade and valuation buttons, gives the close button a Close handler and pushes it as the back
 * target. Open accepts only open types strictly between ExceptNone and ExceptCash and fills the
 * base equip display. ValuationEffectStart passes both valuation buttons to the base set's effect
 * update. MultipleOpen and MultipleClose do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

using NBase;
using UIBase.NComponent;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NFunction.NItemInfoPopup;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;

namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet
{
    public class BagCashEqhipSet : ISet
    {
        public BaseEquipSet BaseEquipSet;
        public CUIButton BtnEquip;
        public CUIButton BtnDrop;
        public CUIButton BtnUpgrade;
        public CUIButton BtnValuation;
        public CUIButton BtnValuationRetry;

        public override void InitSetting(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            // All five action buttons start hidden, so this set only offers closing.
            this.BtnEquip.gameObject.SetActive(false);
            this.BtnDrop.gameObject.SetActive(false);
            this.BtnUpgrade.gameObject.SetActive(false);
            this.BtnValuation.gameObject.SetActive(false);
            this.BtnValuationRetry.gameObject.SetActive(false);

            // A new Close handler replaces whatever handler the close button had before it is
            // pushed as the back target.
            BaseEquipSet.BtnClose.Handler = new Close();

            StackBackButton.Push(BaseEquipSet.BtnClose);
        }

        public override bool Open(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            // Open expects a BagInfo; with the as cast, any other InfoData type gives null.
            NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo param = infoData as NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;

            NGameProcess.NField.NFunction.NItemInfoPopup.BagInfo.OpenType openType = (NGameProcess.NField.NFunction.NItemInfoPopup.BagInfo.OpenType)param.OpenType;
            // Both bounds are exclusive: ExceptNone and ExceptCash themselves return false, as
            // does any value outside that range.
            if (openType <= NGameProcess.NField.NFunction.NItemInfoPopup.BagInfo.OpenType.ExceptNone || NGameProcess.NField.NFunction.NItemInfoPopup.BagInfo.OpenType.ExceptCash <= openType)
                return false;

            // The pet popup's single-item setup is reused to fill BaseEquipSet from the focused
            // item's flyweight.
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.PetInfo.SingleBasePopupSetting(BaseEquipSet, param.FocusItemFlyweight);
            
            return true;
        }

        public override void MultipleOpen(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
        }

        public override void MultipleClose()
        {
        }

        public override void ValuationEffectStart(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            // Both the first-time and the retry valuation buttons go to the base set, which
            // updates the effect using infoData.
            this.BaseEquipSet.ValuationEffectUpdate(this.BtnValuation, this.BtnValuationRetry, infoData);
        }
    }
}
