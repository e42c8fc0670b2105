/*
 * Drives the auction screens through taps and checks the client's state, the shown labels and the
 * server's log lines after each step. Each xunit fact passes the name of a private body to
 * Isolated.Run. Every body starts play, opens the auction for Hero1 through OpenAuction, and stops
 * play in its finally block. Steps that need the server's answer wait on Play.Until for the state
 * that answer brings, and a new request that follows an answer first waits in Ready. The amounts
 * follow from money 1000 and crystals 300 at the start: a commission of 2 leaves 998, and a
 * purchase for 55 leaves 945.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class AuctionTests
    {
        // The menu's auction entry opens the auction; a bag item's sell button asks the server's
        // standard price, the sell popup's number pad gives the price and its confirm lists the
        // item (it leaves the bag, the sell tab shows the listing, the commission is paid); the
        // listing's question withdraws it back into the bag; a confirm without a price is refused.
        [Fact]
        public void TheAuctionListsABagItemAndWithdrawsIt()
        {
            // nameof keeps the name handed to Isolated.Run in step with the body's name if the
            // body is renamed.
            Isolated.Run(typeof(AuctionTests), nameof(SellAndWithdraw));
        }

        // The search menu's red potions show the listed red potions, an item's listings open, and
        // one is bought (its price paid, the potions in the bag); the blue potions, which none
        // lists, end the search empty; shells dearer than the money left show the game's message
        // and nothing is bought.
        [Fact]
        public void TheAuctionSearchesAndSellsForMoney()
        {
            Isolated.Run(typeof(AuctionTests), nameof(SearchAndBuy));
        }

        // The auction's slot button opens the slot purchase popup, which names the crystals it
        // costs; its submit buys one more listing slot with the account's crystals; the
        // auction's close button closes it.
        [Fact]
        public void TheAuctionSellsASlotForCrystals()
        {
            Isolated.Run(typeof(AuctionTests), nameof(BuySlotWithCrystals));
        }

        /// <summary>
        /// Enters the field as Hero1 and opens the auction from the main menu. The wait covers the
        /// auction object, its control and the loaded trade listing, so callers may read
        /// field.Auction.Control and the listed items at once. The server's open answer is checked
        /// before the field is returned.
        /// </summary>
        private static NGameObject.NObject.Field OpenAuction()
        {
            Play.EnterField("Hero1");
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.Tap("MenuButton");
            Play.Tap("Auction/Button");
            Play.Until(() => null != field.Auction && null != field.Auction.Control && field.Auction.Trade.IsLoad, "the auction and the player's listings");
            Assert.True(Play.ServerSaid("QA_AuctionOpen: auction opens"));
            return field;
        }

        // The auction takes the next request a while after the last answer.
        private static void Ready(NGameObject.NObject.Field field)
        {
            Play.Until(() => field.Auction.CanUseResponse(false), "the auction ready for a request");
        }

        private static void SellAndWithdraw()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field = OpenAuction();
                NGameObject.NControl.Auction control = field.Auction.Control;
                // A snapshot of the shown sell rows, one per bag item, as the count check asserts.
                var cells = control.SellInvenSlotList.DraggablePanel.ShownList.ToList();
                Assert.Equal(Logic.Static.Entity.User.Bag.ItemTree.Count, cells.Count);
                Logic.NFeature.Item redPotion = Logic.Static.Entity.User.Bag.ItemTree.Values.First(i => 23110 == i.Base.Flyweight.Index);
                // The row index is the item's position in ItemTree.Values, so this relies on the
                // sell list showing bag items in that order.
                int cellIndex = Logic.Static.Entity.User.Bag.ItemTree.Values.ToList().IndexOf(redPotion);

                Input.Tap(cells[cellIndex].GetComponent<NGameObject.NControl.NTransactionSet.AuctionSlot>().SlotButton.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potions' item popup");
                Play.Tap("BtnAuctionSell/Button");
                Play.Until(() => null != field.AuctionSellInfoPopup && null != field.AuctionSellInfoPopup.Control, "the sell popup");
                // 20 is the standard price the server gave for the red potions.
                Assert.Equal("20", field.AuctionSellInfoPopup.Control.StandardPrice.Label.text);

                // No price: the server refuses and the popup closes.
                Play.Tap("NumberKeyPad/ConfirmButton");
                Play.Until(() => null == field.AuctionSellInfoPopup, "the refused listing");
                Assert.True(Play.ServerSaid("QA_ItemSalesRegistration: refused"));
                // The refused item is still in the bag under its item number.
                Assert.Contains(redPotion.Base.ItemNo, Logic.Static.Entity.User.Bag.ItemTree.Keys);

                // The refusal was itself an answer, so the second listing waits in Ready first.
                Ready(field);
                // The row is looked up again by the same index in the current shown list, not in
                // the earlier snapshot.
                Input.Tap(control.SellInvenSlotList.DraggablePanel.ShownList.ElementAt(cellIndex).GetComponent<NGameObject.NControl.NTransactionSet.AuctionSlot>().SlotButton.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potions' item popup again");
                Play.Tap("BtnAuctionSell/Button");
                Play.Until(() => null != field.AuctionSellInfoPopup && null != field.AuctionSellInfoPopup.Control, "the sell popup again");
                // The digits build the price in the order they are tapped: 5 then 0 gives 50, as
                // the label check shows.
                Play.Tap("NumberKeyPad/Number5");
                Play.Tap("NumberKeyPad/Number0");
                Assert.Equal("50", field.AuctionSellInfoPopup.Control.SellPrice.Label.text);
                Play.Tap("NumberKeyPad/ConfirmButton");
                Play.Until(() => 1 == Logic.Static.Entity.User.Auction.TradeSellItemTree.Count && null == field.AuctionSellInfoPopup, "the listing");
                // From money 1000, the commission of 2 leaves 998. The listing is auction 4, the
                // number the withdraw line names later.
                Assert.True(Play.ServerSaid("QA_ItemSalesRegistration: Hero1 lists item " + redPotion.Base.ItemNo + " (23110 x10) for 50 as auction 4, commission 2, money 998"));
                Assert.DoesNotContain(redPotion.Base.ItemNo, Logic.Static.Entity.User.Bag.ItemTree.Keys);
                Assert.Equal(998, Logic.Static.Entity.User.Bag.Money);
                // Single fails unless exactly one listing row is shown.
                var row = control.RegistSellList.DraggablePanel.ShownList.Single().GetComponent<NGameObject.NControl.NAuction.RegistSellItem>();
                Assert.Equal("50", row.Price.Label.text);

                Ready(field);
                // Tapping the listing row asks whether to withdraw it, and SubmitButton confirms
                // the withdrawal.
                Input.Tap(row.SlotButton.gameObject);
                Play.Until(() => null != field.AuctionTradeCancelPopup && null != field.AuctionTradeCancelPopup.Control, "the withdraw question");
                Play.Tap("SubmitButton");
                Play.Until(() => 0 == Logic.Static.Entity.User.Auction.TradeSellItemTree.Count && Logic.Static.Entity.User.Bag.ItemTree.ContainsKey(redPotion.Base.ItemNo), "the red potions back in the bag");
                Assert.True(Play.ServerSaid("QA_CancelDeal: Hero1 withdraws auction 4"));
                Assert.Empty(control.RegistSellList.DraggablePanel.ShownList);
            }
            finally
            {
                // Stop sits in finally, so it also runs when an assertion throws.
                Play.Stop();
            }
        }

        private static void SearchAndBuy()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field = OpenAuction();
                NGameObject.NControl.Auction control = field.Auction.Control;
                // The menu slots in shown order. Later taps use index 0 for red potions, 1 for
                // blue potions and 3 for shells, so they rely on the order asserted next.
                var menu = control.MenuList.ListItem.Select(i => i.Item as NGameObject.NControl.NAuction.AuctionMenuSlot).ToList();
                Assert.Equal(new[] { "Red Potions", "Blue Potions", "Swords", "Shells" }, menu.Select(s => s.BaseCategoryName.Label.text));

                Input.Tap(menu[0].gameObject);
                Play.Until(() => NGameObject.NControl.Auction.EState.Complate == control.state, "the red potions found");
                // The first search shows one summary row per item; its count of 2 is the number of
                // red potion listings.
                var summary = control.SearchList.ListItem.Single().Item as NGameObject.NControl.NAuction.ItemList;
                Assert.Equal("2", summary.Count.Label.text);
                Ready(field);
                Input.Tap(summary.gameObject);
                // Tapping the summary replaces it with the two listings, and the second one is
                // priced 55.
                Play.Until(() => 2 == control.SearchList.Count && NGameObject.NControl.Auction.EState.Complate == control.state, "the red potions' listings");
                var listing = control.SearchList.ListItem[1].Item as NGameObject.NControl.NAuction.ItemList;
                Assert.Equal(55, listing.auctionItem.SellPrice);
                Input.Tap(listing.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the listing's item popup");
                Play.Tap("BtnAuctionBuy/Button");
                Play.Until(() => null != field.AuctionBuyItemPopup && null != field.AuctionBuyItemPopup.Control, "the buy question");
                Play.Tap("SubmitButton");
                // 1000 - 55 leaves 945. The wait also needs the completion popup, whose
                // SubmitButton is tapped next.
                Play.Until(() => 945 == Logic.Static.Entity.User.Bag.Money && null != field.AuctionBuyItemComplatePopup, "the red potions bought");
                Assert.True(Play.ServerSaid("QA_PurchaseItem: Hero1 buys auction 2 (item 23110 x20) for 55, money 945"));
                Play.Tap("SubmitButton");

                Ready(field);
                Input.Tap(menu[1].gameObject);
                // An empty search ends in its own state and still shows one summary row, with
                // count 0.
                Play.Until(() => NGameObject.NControl.Auction.EState.EmptySearchItem == control.state, "the empty search");
                Assert.Equal("0", (control.SearchList.ListItem.Single().Item as NGameObject.NControl.NAuction.ItemList).Count.Label.text);

                Ready(field);
                Input.Tap(menu[3].gameObject);
                Play.Until(() => NGameObject.NControl.Auction.EState.Complate == control.state, "the shells found");
                Ready(field);
                Input.Tap(control.SearchList.ListItem.Single().Item.gameObject);
                // The wait requires the row's auction item as well as the row, since the tap that
                // follows opens that item's popup.
                Play.Until(() => 1 == control.SearchList.Count && null != (control.SearchList.ListItem[0].Item as NGameObject.NControl.NAuction.ItemList).auctionItem, "the shells' listing");
                Input.Tap(control.SearchList.ListItem[0].Item.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the shells' item popup");
                Play.Tap("BtnAuctionBuy/Button");
                Play.Until(() => null != field.AuctionBuyItemPopup && null != field.AuctionBuyItemPopup.Control, "the buy question for the shells");
                Play.Tap("SubmitButton");
                // The shells cost more than the 945 left, so the first system message must be the
                // refusal. The unchanged money and the absent purchase line for auction 3 show
                // that nothing was bought.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough money.", "the not enough money message");
                Assert.Equal(945, Logic.Static.Entity.User.Bag.Money);
                Assert.False(Play.ServerSaid("QA_PurchaseItem: Hero1 buys auction 3"));
            }
            finally
            {
                Play.Stop();
            }
        }

        private static void BuySlotWithCrystals()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field = OpenAuction();
                // Crystals are the account's Cash, 300 before the purchase.
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);
                Input.Tap(field.Auction.Control.BuyRegistSlotButton.gameObject);
                Play.Until(() => null != field.AuctionBuyRegistSlotPopup && null != field.AuctionBuyRegistSlotPopup.Control, "the slot purchase popup");
                Assert.Equal("Buy one more listing slot for 1 crystals?", field.AuctionBuyRegistSlotPopup.Control.Cristal2.Label.text);
                Input.Tap(field.AuctionBuyRegistSlotPopup.Control.SubmitButton.gameObject);
                // The slot costs 1 crystal, so 300 becomes 299.
                Play.Until(() => 299 == Logic.Static.Entity.Account.Cash, "the slot bought");
                Assert.True(Play.ServerSaid("Hero1 has 1 more listing slots, cash 299"));
                Input.Tap(field.Auction.Control.CloseButton.gameObject);
                // Closing drops the auction object from the field, which is what the wait checks.
                Play.Until(() => null == field.Auction, "the auction closed");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
