/*
 * Builds the bag popup for an equipment item. InitSetting hides the action buttons, installs new
 * click handlers and registers the close button with StackBackButton. Open then validates the open
 * type, fills the base popup and enables the relevant buttons. If the caller supplied no compared
 * item, the equipped item sharing the focused item's parts code is taken from the suit slot data,
 * and the suit panel is first switched to the matching group. Multiple open and close are empty,
 * and the valuation effect goes to BaseEquipSet.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using static Logic.NFeature.NProperty.Suit;
using NGameObject.NObject;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using PopupBagInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;
namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet {
    public class BagEquipSet : ISet {
        public NCommon.BaseEquipSet BaseEquipSet;

        public CUIButton BtnEquip;
        public CUIButton BtnDrop;
        public CUIButton BtnUpgrade;
        public CUIButton BtnValuation;
        public CUIButton BtnValuationRetry;

        /// <summary>
        /// Every action button, including BtnValuationRetry, is hidden first so later steps only
        /// need to show what applies. Handlers are rebuilt on each call because BagInfo calls this
        /// before every Open.
        /// </summary>
        public override void InitSetting( InfoData infoData ) {
            var data = infoData as PopupBagInfo;

            BtnEquip.gameObject.SetActive( false );
            BtnDrop.gameObject.SetActive( false );
            BtnUpgrade.gameObject.SetActive( false );
            BtnValuation.gameObject.SetActive( false );
            BtnValuationRetry.gameObject.SetActive( false );

            BaseEquipSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();
            BaseEquipSet.SingleItem.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnSinglePopupLeft();
            BaseEquipSet.SingleItem.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnSinglePopupRight();
            BaseEquipSet.SingleItem.SetItemPopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup.BtnClose();
            BaseEquipSet.ComparedItem.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnComparedPopupLeft();
            BaseEquipSet.ComparedItem.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnComparedPopupRight();
            BaseEquipSet.ComparedItem.SetItemPopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup.BtnClose();
            BtnEquip.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnEquip();
            BtnDrop.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnDrop( BtnDrop );
            BtnUpgrade.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnUpgrade();
            BtnValuation.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnValuation();
            BtnValuationRetry.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.BtnValuationRetry();

            StackBackButton.Push( BaseEquipSet.BtnClose );
        }

        public override bool Open( InfoData infoData ) {
            var data = infoData as PopupBagInfo;
            // Accepts only Default (1). None (0) and values at or above __Max__ (2) return false,
            // and the popup is not filled.
            var openType = (BagInfo.OpenType)data.OpenType;
            if ( openType <= BagInfo.OpenType.None || BagInfo.OpenType.__Max__ <= openType ) {
                return false;
            }

            SettingBasePopup( data );
            SettingButton( data );

            return true;
        }

        public override void MultipleOpen( InfoData infoData ) { }

        public override void MultipleClose() { }

        /// <summary>
        /// Passes both valuation buttons to BaseEquipSet and changes no visibility here.
        /// </summary>
        public override void ValuationEffectStart( InfoData infoData ) {
            BaseEquipSet.ValuationEffectUpdate( BtnValuation, BtnValuationRetry, infoData );
        }

        private void SettingBasePopup( PopupBagInfo bagInfo ) {
            var openType = (BagInfo.OpenType)bagInfo.OpenType;
            switch ( openType ) {
                case BagInfo.OpenType.Default: {
                    SettingBasePopup_Default(bagInfo);
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps a caller-supplied compared item, or else looks one up in the suit slots. The
        /// outcome, which may be null, is written back to bagInfo before the base popup setup reads
        /// it.
        /// </summary>
        private void SettingBasePopup_Default( PopupBagInfo bagInfo ) {
            var item = bagInfo.FocusComparedItem;
            if ( item == null ) {
                item = SetSuitPopup(bagInfo);
            }
            bagInfo.FocusComparedItem = item;

            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.EquipInfo.BasePopupSetting( BaseEquipSet, bagInfo );
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.SetPotentialItemInfo( BaseEquipSet.SingleItem, bagInfo );
        }

        /// <summary>
        /// Looks up the equipped counterpart of the focused item. Returns null when the suit object
        /// or its Control is missing or no slot matches; on a match it also sets FocusSuitItem. The
        /// panel switch below happens before the scan, so it takes place even if nothing matches.
        /// </summary>
        private Logic.NFeature.Item SetSuitPopup( PopupBagInfo bagInfo ) {
            var field = global::NGameObject.NObject.Static.Instance.Field;
            var suit = global::NGameObject.NObject.Static.Instance.Field.Suit;
            if ( suit == null || null == suit.Control ) {
                return null;
            }

            var code = bagInfo.FocusItemFlyweight.Equip.Parts.Code.Value;
            // The slot's parent group decides which suit group is brought forward; a slot in
            // neither group changes nothing.
            var slot = suit.Control.suit.GetEquipGroupSlot(code, 0);
            if ( slot.ParentGroup == NGameObject.NControl.NTransactionSet.SuitSlot.EParentGroup.Equip ) {
                if ( suit.Control.suit.EquipGroup.activeSelf == false ) {
                    field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Equip.ToString();
                    field.Suit.Control.suit.Tab.Change( 0 );
                    field.Suit.Control.suit.PetGroup.gameObject.SetActive( false );
                    field.Suit.Control.suit.CashEquipGroup.SetActive( false );
                    field.Suit.Control.suit.EquipGroup.SetActive( true );
                    field.Suit.Control.suit.InfoObject.SetActive( true );
                    field.Suit.Control.suit.JewelGroup.gameObject.SetActive( false );
                }
            }
            else if ( slot.ParentGroup == NGameObject.NControl.NTransactionSet.SuitSlot.EParentGroup.CashEquip ) {
                if ( suit.Control.suit.CashEquipGroup.activeSelf == false ) {
                    field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Cash.ToString();
                    field.Suit.Control.suit.Tab.Change( 1 );
                    field.Suit.Control.suit.PetGroup.gameObject.SetActive( false );
                    field.Suit.Control.suit.CashEquipGroup.SetActive( true );
                    field.Suit.Control.suit.EquipGroup.SetActive( false );
                    field.Suit.Control.suit.InfoObject.SetActive( true );
                    field.Suit.Control.suit.JewelGroup.gameObject.SetActive( false );
                }
            }

            // The loop ends at the first SlotTree entry that matches exactly or by the
            // LongCoat/Clothes swap, so iteration order decides between them. For example,
            // focusing Clothes with an equipped LongCoat returns the LongCoat.
            Logic.NFeature.Item item = null;
            foreach ( KeyValuePair<ulong, Slot> pair in Logic.Static.Entity.User.Property.Suit.SlotTree ) {
                var slotItem = pair.Value.Item;
                var flyweight = slotItem.Base.Flyweight;
                var parts = flyweight.Equip.Parts;
                var partsCode = parts.Code.Value;
                if ( code.Equals( partsCode ) ) {
                    item = slotItem;
                    field.Suit.FocusSuitItem = pair.Value;
                    break;
                }
                else if ( "LongCoat" == code && "Clothes" == partsCode || "Clothes" == code && "LongCoat" == partsCode ) {
                    item = slotItem;
                    field.Suit.FocusSuitItem = pair.Value;
                    break;
                }
            }

            return item;
        }

        private void SettingButton( PopupBagInfo bagInfo ) {
            var openType = (BagInfo.OpenType)bagInfo.OpenType;
            switch ( openType ) {
                case BagInfo.OpenType.Default: {
                    SettingButton_Default(bagInfo);
                    break;
                }
            }
        }

        /// <summary>
        /// Retry is not shown here directly; it only replaces valuation below, for an unsealed item
        /// with potential data that is already valued.
        /// </summary>
        private void SettingButton_Default( PopupBagInfo bagInfo ) {
            BtnEquip.gameObject.SetActive( true );
            BtnDrop.gameObject.SetActive( true );
            BtnUpgrade.gameObject.SetActive( true );
            BtnValuation.gameObject.SetActive( true );

            // Drop is set true before the equip-data check so the state holds even when the method
            // returns early.
            BtnDrop.SetState( true, true );

            // With no equip data, upgrade and valuation get a false state and the equip and
            // upgrade checks below are skipped.
            if ( bagInfo.FocusItem.Equip == null ) {
                BtnUpgrade.SetState( false, true );
                BtnValuation.SetState( false, true );
                return;
            }

            // The upgrade label is written to both the Basic and Active texts so it matches in
            // either state; the message key depends on the sealed flag.
            var textBasic = BtnUpgrade.Basic.GetComponent<CUIText>();
            var textActive = BtnUpgrade.Active.GetComponent<CUIText>();
            if ( bagInfo.FocusItem.Equip.IsSealed == false ) {
                BtnValuation.SetState( true, true );
                // Valuation requires potential data on the flyweight; with that data, a valued
                // item shows the retry button in valuation's place.
                if ( bagInfo.FocusItemFlyweight.Equip.Potential.Null ) {
                    BtnValuation.SetState( false, true );
                }
                else {
                    if ( bagInfo.FocusItem.Equip.GetValued() ) {
                        BtnValuation.gameObject.SetActive( false );
                        BtnValuationRetry.gameObject.SetActive( true );
                        BtnValuationRetry.SetState( true, true );
                    }
                }

                var text = Language.Static.Instance.GetMessage( "ItemInfoPopup_Starforce_Upgrade_Button" );
                textBasic.SetText( text, false );
                textActive.SetText( text, false );
            }
            else {
                BtnValuation.SetState( false, true );
                var text = Language.Static.Instance.GetMessage( "ItemInfoPopup_Starforce_Transmission_Button" );
                textBasic.SetText( text, false );
                textActive.SetText( text, false );
            }

            // 봉인된 아이템은 착용할 수 없습니다.
            BtnEquip.SetState( bagInfo.FocusItem.Equip.IsSealed == false, true );

            // All three must hold: a DefaultFlyweight is present, it has a Next entry, and the
            // base flyweight has upgrade data. An item whose DefaultFlyweight has no Next keeps
            // upgrade false.
            var isEnableUpgrade = false;
            if ( bagInfo.FocusItem.Equip.DefaultFlyweight != null && bagInfo.FocusItem.Equip.DefaultFlyweight.Next != null
                 && bagInfo.FocusItem.Base.Flyweight.Equip.Upgrade.Null == false ) {
                isEnableUpgrade = true;
            }

            BtnUpgrade.SetState( isEnableUpgrade, true );
        }
    }
}
