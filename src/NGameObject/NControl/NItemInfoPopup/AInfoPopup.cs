/*
 * Abstract base for item info popups: it holds one root object per place an item can be viewed
 * from, bag, suit, storage, item and gold leaf shops and auction, for subclasses to toggle.
 */
using UIBase.NObject;
using UnityEngine;
using UIBase;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NItem;
using NGameObject.NObject;

namespace NGameObject.NControl.NItemInfoPopup {
    // Component
    public abstract class AInfoPopup : MonoBehaviour {

        /// <summary>
        /// Member order gives values 0 through 6, BagSet 0 up to AuctionSet 6.
        /// </summary>
        public enum EType {
            BagSet,
            SuitSet,
            StorageSet,
            ItemShopSet,
            GoldLeafShopSet,
            CashShopSet,
            AuctionSet,
        }


        public GameObject BagSet;
        public GameObject SuitSet;
        public GameObject StorageSet;
        public GameObject ItemShopSet;
        public GameObject GoldLeafShopSet;
        public GameObject AuctionSet;

        protected AInfoPopup () {}
    }
}
