/*
 * Opens the item sell shop by loading UI resources in a fixed chain. NewOpen loads the Shop, its
 * completion callback LoadCompleteShop loads the Bag, and LoadCompleteBag parents the bag under
 * the shop control, wires the button and tab handlers, and switches to the Sell tab. All state
 * lives on the shared Static.Instance.Field object, so the shop must be stored there before the
 * bag callback reads it. ChangeTab and ReflashTab reuse the same reset of the sell page.
 */
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NTransactionSet;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop;
using NGameProcess.NField.NHandler.NControl.NTransactionSetBag;
using Swift.Infra;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTransactionSet.NItemSellShop
{
    public class ItemSellShop
    {
        /// <summary>
        /// Resets the sell page by emptying the sell list, zeroing the price and SellMetho, and
        /// showing the counter as "0/" plus SelectListCount. The blank message is turned on only
        /// when the select list is empty, and nothing here turns it off again.
        /// </summary>
        private static void openSellShop()
        {
            ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            UIScrollView pUIScrollView = itemShop.PageSell.SellItemList.GetComponentInChildren<UIScrollView>();
            pUIScrollView.DisableSpring();
            int Count = itemShop.PageSell.SelectList.ItemList.List.Count;
            if (Count == 0)
                itemShop.PageSell.BlankMessage.SetActive(true);
            itemShop.PageSell.SellItemList.RemoveAll();
            itemShop.PageSell.Price.SetText("0");
            itemShop.PageSell.Counting.SetText("0/" + itemShop.PageSell.SelectListCount.ToString());
            itemShop.PageSell.SellMetho = 0;
        }
        /// <summary>
        /// The tab is set first, so openSellShop resets the sell page after the switch, whichever
        /// tab was chosen.
        /// </summary>
        private static void openShop(ItemShop.ETab eTab)
        {
            ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            itemShop.SetTab(eTab);
            openSellShop();
        }
        public static void LoadCompleteShop(Shop objectControl)
        {
            Field currentField = NGameObject.NObject.Static.Instance.Field;
            // The callback must belong to the shop already stored on the current field, so the bag
            // load starts only after the shop has finished loading.
            Trace.Assert(objectControl == currentField.Shop);

            currentField.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }
        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
        {
            Field currentField = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == currentField.Bag);

            GameObject pCompleteObject = objectControl.Resource.Value;
            // Parenting the bag's object under the shop control's transform places the bag in the
            // shop's hierarchy.
            pCompleteObject.transform.parent = currentField.Shop.Control.transform;
            currentField.Shop.GetControl().Enable(true);
            currentField.Shop.ItemShop.Tab.Link(new ChangeTab());
            currentField.Shop.ItemShop.PageSell.Btn_Sell.Handler = new SellItemInfoOpen();
            currentField.Bag.Control.bag.CloseButton.Handler = new ItemSellShopClose();
            currentField.Bag.Control.bag.ExpandButton.Handler = new Expand();
            currentField.Bag.Control.bag.Tab.Link(new SelectBagTab());
            currentField.Bag.Control.bag.GoldLeafInfoButton.Handler = new ShowGoldLeafInfo();
            currentField.Bag.Control.bag.MureungInfoButton.Handler = new ShowMureungInfo();
            currentField.Bag.Control.bag.MethoInfoButton.Handler = new ShowMethoInfo();
            currentField.Bag.Control.bag.BuyMethoButton.Handler = new BuyMetho();
            currentField.Bag.Control.bag.CashInfoButton.Handler = new ShowCashInfo();

            currentField.Bag.Control.Enable(true);

            // The expand button's state is true only when the user's bag has a Next entry.
            currentField.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);

            ItemShop temp = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Shop);
            currentField.Shop.ItemShop.SetTitle(ItemShop.EShopType.ItemShop);
            // SetTitle runs first, and then only the sell-shop title is left active while the item
            // shop and Mureung titles are hidden.
            currentField.Shop.ItemShop.TitleItemShop.SetActive(false);
            currentField.Shop.ItemShop.TitleMureung.SetActive(false);
            currentField.Shop.ItemShop.TitleItemSellShop.SetActive(true);
            setTabName();
            openShop(ItemShop.ETab.Sell);
        }

        private static void setTabName()
        {
            ItemShop itemshop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            // Hides the item shop's whole tab bar object.
            itemshop.Tab.gameObject.SetActive(false);
        }

        public static void NewOpen()
        {
            Field currentField = NGameObject.NObject.Static.Instance.Field;
            // Shop is assigned as soon as its load starts, so a repeat call while it is open or
            // still loading does nothing.
            if (null != currentField.Shop)
                return;

            currentField.Shop = NGameProcess.NField.NFunction.NResource.NUI.Loader<Shop>.Load(LoadCompleteShop);
        }

        public static void ChangeTab(ItemShop.ETab eTab)
        {
            openShop(eTab);
        }

        /// <summary>
        /// Resets the sell page without changing the current tab.
        /// </summary>
        public static void ReflashTab()
        {
            openSellShop();
        }
    }
}
