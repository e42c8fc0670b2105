/*
 * Routes a crystal shop item popup to one of its child sets. The item's strategy gives a
 * PopupType, and that type's integer value minus one indexes SetList, so SetList must be ordered
 * to match PopupType. Open hides every set first and then shows only the chosen one. The multiple
 * variants show or hide a second set for an item inside a package and skip the package-items type.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCristalShop
{
    using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using NGameProcess.NField.NFunction.NStrategy.NItem;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class CristalShopInfo : AItemInfoPopup
    {
        public List<ISet> SetList;

        /// <summary>
        /// Returns false for a type outside the range between None and __Max__, which leaves every
        /// set hidden. Otherwise InitSetting runs before the set's Open, so the set's widgets are
        /// reset before Open fills them.
        /// </summary>
        public override bool Open(InfoData infoData)
        {
            List<ISet>.Enumerator enumerator = this.SetList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ISet current = enumerator.Current;
                ((Component) current).gameObject.SetActive(false);
            }
            BinaryFlyweight pair = infoData.FocusItemFlyweight.pair as BinaryFlyweight;
            IStrategy type = pair.Type as IStrategy;
            ItemInfoPopup.PopupType popupType = type.GetPopupType(infoData.FocusItemFlyweight);
            if ((popupType <= ItemInfoPopup.PopupType.None) || (ItemInfoPopup.PopupType.__Max__ <= popupType))
            {
                return false;
            }
            int index = (int) popupType - 1;
            ((Component) this.SetList[index]).gameObject.SetActive(true);
            this.SetList[index].InitSetting(infoData);
            return this.SetList[index].Open(infoData);
        }

        public override void MultipleClose(InfoData infoData)
        {
            BinaryFlyweight pair = infoData.MultipleItemFlyweight.pair as BinaryFlyweight;
            IStrategy type = pair.Type as IStrategy;
            ItemInfoPopup.PopupType popupType = type.GetPopupType(infoData.MultipleItemFlyweight);
            // PackageItemsSet is excluded here, so an item inside a package never opens another
            // package-items set.
            if (((popupType > ItemInfoPopup.PopupType.None) && (popupType < ItemInfoPopup.PopupType.__Max__)) && (popupType != ItemInfoPopup.PopupType.PackageItemsSet))
            {
                int index = (int) popupType - 1;
                ((Component) this.SetList[index]).gameObject.SetActive(false);
                this.SetList[index].MultipleClose();
            }
        }

        public override void MultipleOpen(InfoData infoData)
        {
            BinaryFlyweight pair = infoData.MultipleItemFlyweight.pair as BinaryFlyweight;
            IStrategy type = pair.Type as IStrategy;
            ItemInfoPopup.PopupType popupType = type.GetPopupType(infoData.MultipleItemFlyweight);
            if (((popupType > ItemInfoPopup.PopupType.None) && (popupType < ItemInfoPopup.PopupType.__Max__)) && (popupType != ItemInfoPopup.PopupType.PackageItemsSet))
            {
                int index = (int) popupType - 1;
                ((Component) this.SetList[index]).gameObject.SetActive(true);
                this.SetList[index].MultipleOpen(infoData);
            }
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        /// <summary>
        /// CartMove and DirectBuy, between None and __Max__, are the modes a set's Open accepts.
        /// PackageItemDetail, between the two multiple markers, is the only mode their MultipleOpen
        /// acts on.
        /// </summary>
        public enum OpenType
        {
            None,
            CartMove,
            DirectBuy,
            __Max__,
            __MultipleStart__,
            PackageItemDetail,
            __MultipleEnd__
        }
    }
}
