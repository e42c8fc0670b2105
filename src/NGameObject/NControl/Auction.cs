using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Auction house: the buy and sell tabs, the money and crystal held, and the state of the
    /// current search.
    /// </summary>
    public class Auction : IControl
    {
        public enum EState
        {
            None,
            Searching,
            Complate,
            EmptySearchItem,
        }

        public enum EItemTab
        {
            Buy,
            Sell,
        }

        public CUIText Money;
        public CUIText Crystal;
        public GameObject buyTab;
        public GameObject SellTab;
        /// <summary>
        /// The sell tab: the bag's items (NTransactionSet.AuctionSlot cells) and the player's own
        /// listings (NAuction.RegistSellItem cells).
        /// </summary>
        public CUIList SellInvenSlotList;
        public CUIList RegistSellList;
        /// <summary>
        /// The buy tab: the search menu's categories (NAuction.AuctionMenuSlot rows) and what the
        /// search found (NAuction.ItemList rows).
        /// </summary>
        public CUIListNew MenuList;
        public CUIListNew SearchList;
        public CUIButton CloseButton;
        /// <summary>
        /// Buys one more listing slot for crystals.
        /// </summary>
        public CUIButton BuyRegistSlotButton;

        public EState state;
        public NAuction.Schedule Schedule = new NAuction.Schedule();

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
