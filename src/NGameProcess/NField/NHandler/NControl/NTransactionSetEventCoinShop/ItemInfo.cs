/*
 * Handler for one event coin shop entry that keeps the item's table data, price, shop indexes,
 * item number, stack count and shop item entry. On release, when the branch flag is on, it opens
 * the newer item popup with shop-event-buy contents; otherwise it loads the older item info popup,
 * at most one at a time. When that load completes, LoadComplete binds close, cancel and buy
 * handlers on every popup variant, shows the item and disables the popup's buttons. The price is
 * an int passed by value, so a Price set after LoadComplete does not reach the buy handlers
 * already built.
 */
using UnityEngine;
using UIBase;

using UIBase.NComponent;
using NGameObject.NObject;

using Logic.NTable.NFlyweight;
using Logic.NTable;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetEventCoinShop
{
	public class ItemInfo : NBase.NObject.IHandler
	{
        /// <summary>
        /// Item table entry, passed to both popup paths and to every buy handler.
        /// </summary>
        private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight logicItemFlywehgit;
        private int price;
        /// <summary>
        /// Stored from the constructor's shopIndex argument; both popup paths forward it as their
        /// shop index.
        /// </summary>
        private int shopFlyIndex;
        private ushort index;
        private ulong itemNo;
        private int stackCount;
        /// <summary>
        /// Shop list entry for this item; the older path also passes it to the dummy item-info
        /// display.
        /// </summary>
        private Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight;

        public ItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight logicItemFlywehgit, int price, int shopIndex, ushort index, ulong itemNo, int stackCount, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            this.logicItemFlywehgit = logicItemFlywehgit;
            this.price = price;
            this.shopFlyIndex = shopIndex;
            this.index = index;
            this.itemNo = itemNo;
            this.stackCount = stackCount;
            this.shopItemFlyweight = shopItemFlyweight;
        }

        /// <summary>
        /// Write-only price update. The new value is used by the next release or LoadComplete,
        /// because both read the field at that time.
        /// </summary>
        public int Price
        {
            set
            {
                this.price = value;
            }
        }

        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {

        }

        public void OnUp()
        {
            // When this branch flag is on, the new item popup opens on the entry with the event
            // coin shop's buy button.
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == true)
            {
                NGameObject.NControl.NItemPopup.NData.ContentsData contentsData = new NGameObject.NControl.NItemPopup.NData.ContentsData();
                contentsData.Shop = new NGameObject.NControl.NItemPopup.NData.ContentsData.ShopData(price, shopFlyIndex, index, index, itemNo, stackCount, shopItemFlyweight);
                NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
                // The base view is built from the shop data, while the compare view gets no
                // contents and the Compare button type.
                openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.Shop_Event_Buy, NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Event_Buy, contentsData, true);
                openPopupData.CompareOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, (NGameObject.NControl.NItemPopup.NData.ContentsData)null, true);
                openPopupData.ItemFlyweight = logicItemFlywehgit;
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
                // Returning here means the older popup path and its single-popup guard below never
                // run while the flag is on.
                return;
            }

            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            //구매창 떠있으면 생성 거부
            if (objectField.ItemInfoPopup != null)
            {
                return;
            }

            // Storing the loader's result at once means a second release before the load finishes
            // is turned away by the guard above.
            objectField.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(this.LoadComplete);
        }

        public void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            
            // If the event coin shop closed while the popup was loading, the popup is unloaded and
            // the field slot cleared, so a later release can load again.
            if(objectField.EventCoinShop == null || null == objectField.EventCoinShop.Control)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(objectField.ItemInfoPopup);
                objectField.ItemInfoPopup = null;
                return;
            }

            // Enable runs only after the shop check, so a popup whose shop has gone is never
            // shown.
            objectField.ItemInfoPopup.Control.Enable(true);
            objectField.ItemInfoPopup.Control.ScreenInputBlock.SetActive(false);

            /*일반장비아이템*/
            objectField.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            // The nested set-item popups of each variant get a CloseSetPopup handler for both the
            // single and the compared view, while the outer set gets Close.
            objectField.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            /*캐쉬장비아이템*/
            objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();


            /*소비아이템*/
            objectField.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();

            /*기타아이템*/
            objectField.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();

            /*펫강화아이템*/
            objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();

            /*펫장착아이템*/
            objectField.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();

            //아이템 상점
            objectField.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            // Each buy handler is built from the field values at this moment, so the price passed
            // here is fixed for that handler. Every variant gets its own cancel and buy handler
            // pair.
            objectField.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopBuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopBuy(
                this.logicItemFlywehgit,
                this.price,
                this.shopFlyIndex,
                this.index,
                this.itemNo,
                this.stackCount,
                this.shopItemFlyweight);

            objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopBuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopBuy(
                this.logicItemFlywehgit,
                this.price,
                this.shopFlyIndex,
                this.index,
                this.itemNo,
                this.stackCount,
                this.shopItemFlyweight);
            
            objectField.ItemInfoPopup.Control.EtcInfoPopup.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            objectField.ItemInfoPopup.Control.EtcInfoPopup.ItemShopBuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopBuy(
                this.logicItemFlywehgit,
                this.price,
                this.shopFlyIndex,
                this.index,
                this.itemNo,
                this.stackCount,
                this.shopItemFlyweight);

            objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ItemShopBuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopBuy(
                this.logicItemFlywehgit,
                this.price,
                this.shopFlyIndex,
                this.index,
                this.itemNo,
                this.stackCount,
                this.shopItemFlyweight);

            objectField.ItemInfoPopup.Control.PetPopupSet.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            objectField.ItemInfoPopup.Control.PetPopupSet.ItemShopBuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopBuy(
               this.logicItemFlywehgit,
               this.price,
               this.shopFlyIndex,
               this.index,
               this.itemNo,
               this.stackCount,
               this.shopItemFlyweight);

            objectField.ItemInfoPopup.Control.PetEquipPopup.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            objectField.ItemInfoPopup.Control.PetEquipPopup.ItemShopBuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopBuy(
               this.logicItemFlywehgit,
               this.price,
               this.shopFlyIndex,
               this.index,
               this.itemNo,
               this.stackCount,
               this.shopItemFlyweight);

            // Handlers are bound before the item is shown, so whichever variant the display uses
            // already has its close, cancel and buy handlers.
            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyEventCoinItemShopBuyItemInfo(
                this.logicItemFlywehgit,
                this.shopItemFlyweight);

            //구매창 선택가능여부 
            if (objectField.ItemInfoPopup != null)
            {
                // ButtonAllDisable runs last, after every handler is bound, so the popup opens
                // with all its buttons disabled.
                objectField.ItemInfoPopup.Control.ButtonAllDisable();
            }
        }
	}
}
