/*
 * Holds the inspector-assigned widgets of the info popup for non-equipment items: name, bind and
 * expiry texts, description and icon, and button and price groups for the bag, storage, item shop,
 * gold-leaf shop, auction, jewel, use, event-count and megaphone cases. It has no logic of its
 * own, so the code that drives it decides which groups to show and fills the texts.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    public class EtcInfoPopup : AInfoPopup
    {
        public CUIText ItemName;
        public CUIText Bind;
        public CUIText ExpireRemainTime;
        public CUIText ItemDescription;
        public CUISprite ItemIcon;

        public CUIButton DropButton;
        public CUIButton CloseButton;

        public CUIButton StoreButton;
        public CUIButton WithdrawButton;

        public CUIText ItemShopPrice;

        public CUIButton ItemShopCancelButton;
        public CUIButton ItemShopBuyButton;
        public CUIButton ItemShopSellButton;

        public CUIText GoldLeafShopPrice;

        /// <summary>
        /// The four auction buttons and the auction price text carry the same names as the auction
        /// members of EquipInfoPopupSet and EquipInfoPopup.
        /// </summary>
        public CUIButton AuctionSellButton;
        public CUIButton AuctionImpossibleSellButton;
        public CUIButton AuctionBuyButton;
        public CUIButton AuctionCancelButton;
        public CUIText AuctionPrice;

        public GameObject[] EventCoinShopPriceSet;

        // Jewel Bag Set
        public GameObject BagJewelSet;
        /// <summary>
        /// Drop, attach and detach buttons for jewel items, next to the BagJewelSet object.
        /// </summary>
        public CUIButton JewelSetDropButton;
        public CUIButton JewelSetAttachButton;
        public CUIButton JewelSetDetachButton;

        public CUIText JewelOptionLabel;
        public CUIText JewelOptionValue;
        
        // Bag UseSet
        public CUIButton BagUseSet_UseButton;
        public CUIButton BagUseSet_DropButton;

        public CUIText MureungPrice;

        /// <summary>
        /// The remaining and total counts go into two separate texts next to the EventCountLimit
        /// object.
        /// </summary>
        public GameObject EventCountLimit;
        public CUIText EventCountLimit_Remain;
        public CUIText EventCountLimit_Total;

        // Megaphone Item
        public CUIButton MegaphoneItemCancelButton;
        public CUIButton MegaphoneItemSelectButton;
    }
}
