/*
 * Holds the references of the consumable item info popup: its buttons, texts and per-place sets.
 * The component has no behaviour of its own; other code reads and drives these fields.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    /// <summary>
    /// Info popup of a consumable item: its button set and prices for each place it is opened
    /// from (bag, suit, storage, shops, auction).
    /// </summary>
    public class ConsumableInfoPopup : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Unity serializes public fields, so these references are set on the prefab rather than
        /// assigned in code.
        /// </summary>
        public CUIButton CloseButton;
        public CUIButton UseButton;
        public CUIButton SellButton;
        public CUIButton RegistButton;
        public CUIButton RateInfoButton;
        public CUIButton StoreButton;
        public CUIButton WithdrawButton;
        public CUIButton ItemShopBuyButton;
        public CUIButton ItemShopCancelButton;
        public CUIButton ItemShopSellButton;
        public CUIButton AuctionBuyButton;
        public CUIButton AuctionCancelButton;
        public CUIButton AuctionSellButton;
        public CUIButton MegaphoneItemSelectButton;
        public CUIButton MegaphoneItemCancelButton;
        public CUIText RequiredLevel;
        public CUIText ExpireRemainTime;
        public CUIText ItemShopPrice;
        public CUIText GoldLeafShopPrice;
        public CUIText MureungPrice;
        public CUIText AuctionPrice;
        public CUIText EventCountLimit;
        public GameObject BagSet;
        public GameObject SuitSet;
        public GameObject StorageSet;
        public GameObject ItemShopSet;
        public GameObject GoldLeafShopSet;
        public GameObject AuctionSet;
    }
}
