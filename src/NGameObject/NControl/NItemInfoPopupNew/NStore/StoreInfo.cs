/*
 * Store item popup that picks one detail panel from SetList by the focused item's popup type and
 * forwards calls to it. Open hides all panels, then runs InitSetting followed by Open on the
 * chosen panel and returns that result. MultipleOpen and MultipleClose do the same for a package
 * entry's item.
 */
using ClientLogic.Table.NFlyweight.NItem;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using NGameProcess.NField.NFunction.NStrategy.NItem;
using System.Collections.Generic;

namespace NGameObject.NControl.NItemInfoPopupNew.NStore
{
    public class StoreInfo : AItemInfoPopup
    {
        public List<ISet> SetList;

        public StoreInfo()
            : base()
        {
        }

        public override bool Open(InfoData infoData)
        {
            foreach (var item in SetList)
            {
                ISet set = item;
                set.gameObject.SetActive(false);
            }

            Item.BinaryFlyweight itemFly = infoData.FocusItemFlyweight.pair as Item.BinaryFlyweight;
            IStrategy strategy = itemFly.Type as IStrategy;

            ItemInfoPopup.PopupType popupType = strategy.GetPopupType(infoData.FocusItemFlyweight);
            if (popupType <= ItemInfoPopup.PopupType.None
                || ItemInfoPopup.PopupType.__Max__ <= popupType)
            {
                return false;
            }

            // SetList must be ordered by popup type, starting after None: type 1 uses index 0,
            // type 2 uses index 1, and so on.
            int index = (int)popupType - 1;

            SetList[index].gameObject.SetActive(true);
            SetList[index].InitSetting(infoData);

            return SetList[index].Open(infoData);
        }

		public override void MultipleOpen(InfoData infoData)
		{
            Item.BinaryFlyweight itemFly = infoData.MultipleItemFlyweight.pair as Item.BinaryFlyweight;
            IStrategy strategy = itemFly.Type as IStrategy;

			ItemInfoPopup.PopupType popupType = strategy.GetPopupType(infoData.MultipleItemFlyweight);

			// Package-set types are ignored here, as are out-of-range types, so no panel opens.
			if(popupType <= ItemInfoPopup.PopupType.None ||
				ItemInfoPopup.PopupType.__Max__ <= popupType ||
				popupType == ItemInfoPopup.PopupType.PackageItemsSet)
			{
				return;
			}

			int index = (int)popupType - 1;

			SetList[index].gameObject.SetActive(true);
			SetList[index].MultipleOpen(infoData);
		}

		public override void MultipleClose(InfoData infoData)
		{
            Item.BinaryFlyweight itemFly = infoData.MultipleItemFlyweight.pair as Item.BinaryFlyweight;
            IStrategy strategy = itemFly.Type as IStrategy;

			ItemInfoPopup.PopupType popupType = strategy.GetPopupType(infoData.MultipleItemFlyweight);

			if(popupType <= ItemInfoPopup.PopupType.None ||
				ItemInfoPopup.PopupType.__Max__ <= popupType ||
				popupType == ItemInfoPopup.PopupType.PackageItemsSet)
			{
				return;
			}

			int index = (int)popupType - 1;

			// The set object is hidden here before its own MultipleClose runs.
			SetList[index].gameObject.SetActive(false);
			SetList[index].MultipleClose();
		}

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        /// <summary>
        /// DirectBuy is the only value in the single-view range (None, __Max__). __MultipleStart__
        /// is 3, so PackageItemDetail is 4, and it is the value StorePetSet.MultipleOpen accepts.
        /// </summary>
        public enum OpenType
        {
            None,
            DirectBuy,
            __Max__,

            __MultipleStart__ = 3,
            PackageItemDetail,
            __MultipleEnd__,
        }
    }
}
