/*
 * Builds the lookup table that maps each item-popup button type to the ordered list of draw
 * objects that lay out and draw that popup's buttons. Execute empties the table and calls each
 * Regist_ method once. Each method builds one list and adds it under one or more button-type keys.
 * Static owns one Register and reads DrawButtonListTree in its Setting and Draw methods, running
 * the draws in list order. A button type that is never registered has no entry, so those callers
 * skip it.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet
{
    public class Register
    {
        /// <summary>
        /// Several keys can point to the same DrawButtonListData instance (ten shop and store buy
        /// keys share one list, and two sell keys share another). Changing the list under one key
        /// changes it for all keys that share it.
        /// </summary>
        public Dictionary<NGameObject.NControl.NItemPopup.Types.ButtonType, DrawButtonListData> DrawButtonListTree { get; private set; }


        public Register()
        {
            // The table stays empty until Execute runs.
            DrawButtonListTree =
                new Dictionary<NGameObject.NControl.NItemPopup.Types.ButtonType, DrawButtonListData>();
        }

        public void Execute()
        {
            // A list shared by several keys is cleared once for each key, which leaves it empty
            // either way.
            foreach (var pair in DrawButtonListTree)
            {
                pair.Value.DrawButtonList.Clear();
            }
            // The table must be cleared because Dictionary.Add throws ArgumentException on a key
            // that is already present. Without this step a second Execute would fail at its first
            // registration.
            DrawButtonListTree.Clear();

            // Each button-type key may be added only once across all Regist_ methods. A duplicate
            // key throws and stops every registration that comes after it.
            Regist_Multi();
            Regist_Multi_ItemPopupClose();

            Regist_Compare();
            Regist_SuitBag_Bag_Info();
            Regist_SuitBag_Bag_Info_Upgrade();
            Regist_Store_Crystal_DirectBuy();
            Regist_ShopBuy_StoreBuy();
            Regist_Shop_Sell();
            Regist_SuitBag_Suit_Info();
            Regist_Storage_Bag();
            Regist_Storage_Storage();
            Regist_Auction_Sell();
            Regist_Auction_Buy();
        }
        /// <summary>
        /// Holds one ordered draw list. Each instance gets its own new List, and the draw objects
        /// run in the order they were added.
        /// </summary>
        public class DrawButtonListData
        {
            public List<IDraw> DrawButtonList = new List<IDraw>();
        }


        #region Regist

        /// <summary>
        /// The bag info popup gets the longest list. Valuation and ValuationRetry are both listed
        /// because each one arms its button only under its own condition.
        /// </summary>
        void Regist_SuitBag_Bag_Info()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.Drop());
            popupDrawData.DrawButtonList.Add(new NDraw.Drop_A_Type());
            popupDrawData.DrawButtonList.Add(new NDraw.Equip());
            popupDrawData.DrawButtonList.Add(new NDraw.RateInfo());
            popupDrawData.DrawButtonList.Add(new NDraw.Regist());
            popupDrawData.DrawButtonList.Add(new NDraw.Upgrade());
            popupDrawData.DrawButtonList.Add(new NDraw.Use());
            popupDrawData.DrawButtonList.Add(new NDraw.Valuation());
            popupDrawData.DrawButtonList.Add(new NDraw.ValuationRetry());
            popupDrawData.DrawButtonList.Add(new NDraw.JewelAttach());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.SuitBag_Bag_Info, popupDrawData);
        }
        /// <summary>
        /// Multi popups get only the Close draw.
        /// </summary>
        void Regist_Multi()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Multi, popupDrawData);
        }
        /// <summary>
        /// Uses Close_ItemPopup rather than Close, as the upgrade variant does as well.
        /// </summary>
        void Regist_Multi_ItemPopupClose()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close_ItemPopup());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Multi_ItemPopupClose, popupDrawData);
        }
        /// <summary>
        /// Compare popups get only the Right draw, with no close button.
        /// </summary>
        void Regist_Compare()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Right());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, popupDrawData);
        }
        void Regist_SuitBag_Bag_Info_Upgrade()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close_ItemPopup());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.SuitBag_Bag_Info_Upgrade, popupDrawData);
        }
        /// <summary>
        /// Direct crystal buying gets Close and ShopBuy but, unlike the list shared by shop buys,
        /// no ShopCancel.
        /// </summary>
        void Regist_Store_Crystal_DirectBuy()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.ShopBuy());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Crystal_DirectBuy, popupDrawData);
        }
        /// <summary>
        /// One list instance is registered under all ten shop and store buy keys, so the draw
        /// objects in it are shared by those popups.
        /// </summary>
        void Regist_ShopBuy_StoreBuy()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.ShopBuy());
            popupDrawData.DrawButtonList.Add(new NDraw.ShopCancel());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Metho_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Goldleaf_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Mureung_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Event_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_GoldApplePiece_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Metho_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Goldleaf_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Mureung_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Event_Buy, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Store_GoldApplePiece_Buy, popupDrawData);
        }
        /// <summary>
        /// The plain sell key and the page-move sell key share one list.
        /// </summary>
        void Regist_Shop_Sell()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.ShopSell());
            popupDrawData.DrawButtonList.Add(new NDraw.ShopCancel());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Metho_Sell, popupDrawData);
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Metho_Sell_PageMove, popupDrawData);
        }
        /// <summary>
        /// The equipped-item info popup offers UnEquip in place of Equip and adds Right, but has no
        /// Use, Regist or JewelAttach.
        /// </summary>
        void Regist_SuitBag_Suit_Info()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.Right());
            popupDrawData.DrawButtonList.Add(new NDraw.Drop());
            popupDrawData.DrawButtonList.Add(new NDraw.UnEquip());
            popupDrawData.DrawButtonList.Add(new NDraw.Upgrade());
            popupDrawData.DrawButtonList.Add(new NDraw.Valuation());
            popupDrawData.DrawButtonList.Add(new NDraw.ValuationRetry());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.SuitBag_Suit_Info, popupDrawData);
        }
        /// <summary>
        /// Storage has two sides: the bag side puts an item into storage, and the storage side pops
        /// it back out.
        /// </summary>
        void Regist_Storage_Bag()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.StoragePutItem());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Storage_Bag, popupDrawData);
        }
        void Regist_Storage_Storage()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.StoragePopItem());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Storage_Storage, popupDrawData);
        }
        /// <summary>
        /// Auction selling gets Close and AuctionSell, and buying adds AuctionCancel.
        /// </summary>
        void Regist_Auction_Sell()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.AuctionSell());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Auction_Sell, popupDrawData);
        }
        void Regist_Auction_Buy()
        {
            var popupDrawData = new DrawButtonListData();
            popupDrawData.DrawButtonList.Add(new NDraw.Close());
            popupDrawData.DrawButtonList.Add(new NDraw.AuctionBuy());
            popupDrawData.DrawButtonList.Add(new NDraw.AuctionCancel());
            DrawButtonListTree.Add(NGameObject.NControl.NItemPopup.Types.ButtonType.Auction_Buy, popupDrawData);
        }
        #endregion
    }
}
