/*
 * Fills the bag popup for a consumable item. InitSetting hides the use, drop and register buttons,
 * attaches new handlers and pushes the close button onto StackBackButton. Open checks the open
 * type, fills the base popup through the consumable setup and shows the buttons. Multiple open,
 * close and the valuation effect do nothing for this layout.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using PopupBagInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;


namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet {
    public class BagConsumable : ISet {
        public NCommon.BaseConsumable BaseConsumable;

        public CUIButton BtnUse;
        public CUIButton BtnDrop;
        public CUIButton BtnRegist;

        /// <summary>
        /// Starting hidden matters because SettingButton_Default only ever shows buttons, so
        /// BtnRegist stays hidden for items it does not apply to.
        /// </summary>
        public override void InitSetting( InfoData infoData ) {
            var data = infoData as PopupBagInfo;

            BtnUse.gameObject.SetActive( false );
            BtnDrop.gameObject.SetActive( false );
            BtnRegist.gameObject.SetActive( false );

            BaseConsumable.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.Close();
            BtnUse.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume.BtnUse();
            BtnDrop.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume.BtnDrop();
            BtnRegist.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume.BtnRegist();

            StackBackButton.Push( BaseConsumable.BtnClose );
        }

        public override bool Open( InfoData infoData ) {
            var data = infoData as PopupBagInfo;
            // Only Default (1) gets past this check; any other value returns false with the
            // buttons still hidden.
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

        public override void ValuationEffectStart( InfoData infoData ) { }

        /// <summary>
        /// Only Default has a case; any other open type fills nothing.
        /// </summary>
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
        /// The whole base layout comes from the shared consumable setup, which is given the bag
        /// info.
        /// </summary>
        private void SettingBasePopup_Default( PopupBagInfo bagInfo ) {
            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Consumable.BasePopupSetting( BaseConsumable, bagInfo );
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
        /// For Default, use and drop are always shown; BtnRegist is shown only when the flyweight
        /// carries potion or elixir data.
        /// </summary>
        private void SettingButton_Default( PopupBagInfo bagInfo ) {
            BtnUse.gameObject.SetActive( true );
            BtnDrop.gameObject.SetActive( true );

            // 퀵슬롯 버튼
            if ( bagInfo.FocusItemFlyweight.Potion.Null == false || bagInfo.FocusItemFlyweight.Elixir.Null == false ) {
                BtnRegist.gameObject.SetActive( true );
            }
        }
    }
}
