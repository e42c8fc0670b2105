/*
 * Opens the potential valuation popup (BtnValuation) or the re-valuation popup (BtnValuationRetry)
 * for the item shown. Both run the same three checks, in the same order, and show a system message
 * for the first one that fails. First, the user's battler must be enabled. Second, an equipment
 * item must not be sealed. Third, the item's flyweight must define a potential. The two classes
 * differ only in the inner popup type they open with the same Info.
 */
using Swift;
using UIBase;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NBag;
using Logic.NFeature;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info {
    public class BtnValuation : NBase.NObject.IHandler {
        NGameObject.NControl.NItemPopup.NData.Info info;
        public BtnValuation(NGameObject.NControl.NItemPopup.NData.Info info) {
            this.info = info;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_CannotUseAutoMove");
                return;
            }
            // Items with no Equip part skip the sealed check and go on to the potential check.
            if (info.ItemFeature.Equip != null && info.ItemFeature.Equip.IsSealed) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_Valuation_Item_DestroyedItem");
                return;
            }
            // Read from the item's table flyweight, not from the item instance, so every item of
            // the same kind gets the same answer.
            if (info.ItemFeature.Base.Flyweight.Equip.Potential.Null) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_Valuation_Potential_Impossible_Item");
                return;
            }
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialValuationPopup, this.info);
        }
    }

    /// <summary>
    /// Same checks as BtnValuation, repeated rather than shared. A change to one should be made to
    /// both.
    /// </summary>
    public class BtnValuationRetry : NBase.NObject.IHandler {
        NGameObject.NControl.NItemPopup.NData.Info info;
        public BtnValuationRetry(NGameObject.NControl.NItemPopup.NData.Info info) {
            this.info = info;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_CannotUseAutoMove");
                return;
            }
            if (info.ItemFeature.Equip != null && info.ItemFeature.Equip.IsSealed) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_Valuation_Item_DestroyedItem");
                return;
            }
            if (info.ItemFeature.Base.Flyweight.Equip.Potential.Null) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_Valuation_Potential_Impossible_Item");
                return;
            }
            // The only difference from BtnValuation is this popup type.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialReValuationPopup, this.info);
        }
    }
}
