/*
 * Routes bag item popups to one of several layout sets. Each public method reads an item flyweight
 * from the info data, asks the item's strategy for its popup type, and uses that type to index
 * SetList, so list order must follow the popup type values. Open deactivates every set before
 * activating and initialising the chosen one, so only one set is visible. The multiple and
 * valuation calls act on the chosen set without touching the others, and they also skip the
 * package set type.
 */
using System.Collections.Generic;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;

namespace NGameObject.NControl.NItemInfoPopupNew.NBag {
    public class BagInfo : AItemInfoPopup {

        /// <summary>
        /// Opening modes read from the bag info data. The sets accept a value only if it lies
        /// strictly between None and __Max__, so Default is the only one they open. The two
        /// multiple markers sit above __Max__ and would fail that check.
        /// </summary>
        public enum OpenType {
            None,
            Default,
            __Max__,
            __MultipleStart__ = 3,
            __MultipleEnd__ = 4,
        }

        /// <summary>
        /// Element i serves popup type i + 1, since None is excluded; for example, a popup type of
        /// value 3 is handled by SetList[2].
        /// </summary>
        public List<ISet> SetList;

        public override bool Open(InfoData infoData) {
            foreach( ISet set in SetList ) {
                set.gameObject.SetActive( false );
            }
            // The pair must be a BinaryFlyweight whose Type implements IStrategy; both as-cast
            // results are used without a null check.
            var flyweight = infoData.FocusItemFlyweight.pair as BinaryFlyweight;
            var strategy = flyweight.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
            var popupType = strategy.GetPopupType( infoData.FocusItemFlyweight );
            if ( popupType <= ItemInfoPopup.PopupType.None || ItemInfoPopup.PopupType.__Max__ <= popupType ) {
                return false;
            }

            var index = (int)popupType - 1;
            SetList[index].gameObject.SetActive( true );
            SetList[index].InitSetting( infoData );
            return SetList[index].Open( infoData );
        }

        public override void MultipleOpen( InfoData infoData ) {
            var flyweight = infoData.MultipleItemFlyweight.pair as BinaryFlyweight;
            var strategy = flyweight.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
            var popupType = strategy.GetPopupType( infoData.MultipleItemFlyweight );
            if ( popupType <= ItemInfoPopup.PopupType.None
                 || ItemInfoPopup.PopupType.__Max__ <= popupType
                 || popupType == ItemInfoPopup.PopupType.PackageItemsSet ) {
                return;
            }

            var index = (int)popupType - 1;
            SetList[index].gameObject.SetActive( true );
            SetList[index].MultipleOpen( infoData );
        }

        public override void MultipleClose( InfoData infoData ) {
            var flyweight = infoData.MultipleItemFlyweight.pair as BinaryFlyweight;
            var strategy = flyweight.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
            var popupType = strategy.GetPopupType( infoData.MultipleItemFlyweight );
            if ( popupType <= ItemInfoPopup.PopupType.None
                 || ItemInfoPopup.PopupType.__Max__ <= popupType
                 || popupType == ItemInfoPopup.PopupType.PackageItemsSet ) {
                return;
            }

            var index = (int)popupType - 1;
            SetList[index].gameObject.SetActive( false );
            SetList[index].MultipleClose();
        }

        public override void ValuationEffectStart( InfoData infoData ) {
            var flyweight = infoData.FocusItemFlyweight.pair as BinaryFlyweight;
            var strategy = flyweight.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
            var popupType = strategy.GetPopupType( infoData.FocusItemFlyweight );
            if ( popupType <= ItemInfoPopup.PopupType.None
                 || ItemInfoPopup.PopupType.__Max__ <= popupType
                 || popupType == ItemInfoPopup.PopupType.PackageItemsSet ) {
                return;
            }

            var index = (int)popupType - 1;
            SetList[index].ValuationEffectStart( infoData );
        }
    }
}
