/*
 * Holds what the item info popup shows: the focused, compared, auction and pet items, a sell
 * count, and data objects for the main popup and an inner popup. InfoData keeps the focused item
 * and its flyweight in step. Its subclasses add a crystal shop index or nothing. InnerPopupDrop
 * carries display values for a dropped item.
 */
using NGameObject.NControl;
using Logic.NFeature;
using static Logic.NFeature.NProperty.Auction;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemInfoPopup : AObjectControl
	{
		public ItemInfoPopup.InfoData infoData = null;
		public ItemInfoPopup.InnerPopupInfoData innerPopupInfoData = null;

		public NGameObject.NControl.ItemInfoPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemInfoPopup;
			}
		}

		public Item FocusItem
		{
			get;
			set;
		}

		public Item FocusComparedItem
		{
			get;
			set;
		}

		public AuctionItem FocusAuctionItem
		{
			get;
			set;
		}

		public int SellCount
		{
			get;
			set;
		}
		public Item PetComparedItem;
		public Item PetFocusItem;
		public global::Logic.NFeature.NProperty.PetDeck.Slot slot;

		public class InfoData
		{
			private Item focusItem;
			private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight focusItemFlyweight;

			public Item FocusItem
			{
				get
				{
					return focusItem;
				}
				set
				{
					focusItem = value;
					// Setting an item also takes that item's flyweight. A null value fails here,
					// because Base is read from it.
					focusItemFlyweight = value.Base.Flyweight;
				}
			}

			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight FocusItemFlyweight
			{
				get
				{
					return focusItemFlyweight;
				}
                set
                {
                    // A flyweight set directly is kept only while no item is focused. Once
                    // FocusItem is set, the item's own flyweight is used and this setter does
                    // nothing.
                    if (focusItem == null)
                    {
                        focusItemFlyweight = value;
                    }
                }
			}

			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight MultipleItemFlyweight;

			public Item FocusComparedItem
			{
				get;
				set;
			}

			public ItemInfoPopup.Contents ContentsType;
			//어디서 발생(보관함에서 아이템을 클릭했는지... 인벤토리에서 아이템을 클릭했는지.. 등등)
			public int OpenType = 0; //ItemInfoPopup Control의 TOpenType을 따릅니다.
		}

        //크리스탈 상점
        public class CristalShopInfo : InfoData
        {
            public int CristalShopIndex; // 크리스탈 상점에 있는 아이템의 번호
        }

        //가방
        public class BagInfo : InfoData
        {
            
        }

        public class InnerPopupInfoData
        {
            public InnerPopups InnerPopupType;
        }

        //드랍박스
        public class InnerPopupDrop : InnerPopupInfoData
        {
            /// <summary>
            /// The display values start empty or zero, with grade display turned off.
            /// </summary>
            public string IconName = string.Empty;
            public string ItemName = string.Empty;
            public int StackCount = 0;
            public string GradeName = string.Empty;
            public bool ItemGradeActive = false;
        }

        /// <summary>
        /// Each enum ends with __Max__, whose value equals the number of values before it: 4 for
        /// Contents and 2 for InnerPopups.
        /// </summary>
        public enum Contents { None, CristalShop, Store, Bag, __Max__ };
        public enum InnerPopups { None, Drop, __Max__ };
	}

}
