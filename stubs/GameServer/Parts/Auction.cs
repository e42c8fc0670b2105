// Stands in for the game server's auction house (Logic.NProtocol.NState.NRun.NAuction): opens it,
// keeps the listings of the world (a few of the world's own, sold by no character, and those that
// the characters register from their bags), answers the searches by item, and moves items and money
// between the bags and the listings in item transactions.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game;

namespace GameServer.Parts
{
    public class Auction : IPart
    {
        /// <summary>
        /// The client's auction errors: the not-enough-money refusal has no code of its own.
        /// </summary>
        public const uint ErrorNotUse = 268644646u;

        public class Listing
        {
            public long AuctionNo;
            public long CharNo;
            public long Price;
            public DateTime CreateTime;
            public Item Item;
            /// <summary>
            /// Bought, its money waiting for the seller.
            /// </summary>
            public bool SoldOut;
        }

        /// <summary>
        /// The table version the client gets with the opening, and the daily hours in which the
        /// auction is closed (none: start and end alike).
        /// </summary>
        public string Version = "1";
        /// <summary>
        /// The share of the price that registering costs, in percent.
        /// </summary>
        public int CommissionPercent = 5;
        public List<Listing> ListingList = new List<Listing>();
        /// <summary>
        /// The listing slots each character bought, by its number.
        /// </summary>
        public Dictionary<long, int> ExtensionTree = new Dictionary<long, int>();
        private Server server;
        private long lastAuctionNo;

        public void Register(Server server)
        {
            this.server = server;
            // The world's own goods (rows of Item.csv): red potions, and snail shells dearer than a
            // new character's money.
            Add(0, NewItem(23110, Item.EKind.Normal, 10), 30);
            Add(0, NewItem(23110, Item.EKind.Normal, 20), 55);
            Add(0, NewItem(23120, Item.EKind.Normal, 50), 5000);
            server.Game(Code.Auction.QA_AuctionOpen, QA_AuctionOpen);
            server.Game(Code.Auction.QA_SearchTradeItem, QA_SearchTradeItem);
            server.Game(Code.Auction.QA_ItemSalesStandardPrice, QA_ItemSalesStandardPrice);
            server.Game(Code.Auction.QA_ItemSalesRegistration, QA_ItemSalesRegistration);
            server.Game(Code.Auction.QA_CancelDeal, QA_CancelDeal);
            server.Game(Code.Auction.QA_SearchSellItemSummary, QA_SearchSellItemSummary);
            server.Game(Code.Auction.QA_SearchSellItemDetail, QA_SearchSellItemDetail);
            server.Game(Code.Auction.QA_PurchaseItem, QA_PurchaseItem);
            server.Game(Code.Auction.QA_TradeItemExtensionSpace, QA_TradeItemExtensionSpace);
            server.Game(Code.Auction.QA_ReceiveMoney, QA_ReceiveMoney);
        }

        private Item NewItem(ushort index, Item.EKind kind, int count)
        {
            Item item = new Item();
            item.No = server.World.NewItemNo();
            item.Index = index;
            item.Kind = kind;
            item.Count = count;
            return item;
        }

        private Listing Add(long charNo, Item item, long price)
        {
            Listing listing = new Listing();
            listing.AuctionNo = ++lastAuctionNo;
            listing.CharNo = charNo;
            listing.Item = item;
            listing.Price = price;
            listing.CreateTime = DateTime.Now;
            ListingList.Add(listing);
            return listing;
        }

        /// <summary>
        /// A listing as Logic.NFeature.NProperty.Auction.AuctionItem reads it: its numbers, state,
        /// price and time, then the item.
        /// </summary>
        private static void Write(Writer writer, Listing listing)
        {
            writer.Write(listing.AuctionNo);
            writer.Write(listing.CharNo);
            writer.Write(listing.SoldOut ? 2 : 1);    // on sale, or sold
            writer.Write(listing.Price);
            writer.Write(listing.CreateTime);
            listing.Item.Write(writer, listing.CharNo);
        }

        private string QA_AuctionOpen(Session session, Reader reader)
        {
            string version;
            reader.Read(out version);
            Writer writer = Session.Ack(Code.Auction.QA_AuctionOpen);
            writer.Write(true);
            writer.Write(Version);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            session.Send(writer);
            return "auction opens (client table " + version + ")";
        }

        /// <summary>
        /// The character's own listings.
        /// </summary>
        private string QA_SearchTradeItem(Session session, Reader reader)
        {
            long charNo = null == session.Character ? -1 : session.Character.No;
            List<Listing> own = ListingList.FindAll(l => l.CharNo == charNo);
            Writer writer = Session.Ack(Code.Auction.QA_SearchTradeItem);
            writer.Write(0 == own.Count);
            if (0 < own.Count)
            {
                writer.Write((short)own.Count);
                foreach (Listing listing in own)
                {
                    Write(writer, listing);
                }
            }
            session.Send(writer);
            return own.Count + " own listings";
        }

        /// <summary>
        /// The standard price of a bag item: the lowest price it is listed for, else nothing; with
        /// the count of its listings.
        /// </summary>
        private string QA_ItemSalesStandardPrice(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Item item = null == session.Character ? null : session.Character.Bag.Find(i => i.No == itemNo);
            if (null == item)
            {
                return session.Refuse(Code.Auction.QA_ItemSalesStandardPrice, ErrorNotUse, "no such bag item " + itemNo);
            }
            List<Listing> same = ListingList.FindAll(l => l.Item.Index == item.Index);
            long standardPrice = 0;
            foreach (Listing listing in same)
            {
                long each = listing.Price / Math.Max(1, listing.Item.Count);
                standardPrice = 0 == standardPrice ? each : Math.Min(standardPrice, each);
            }
            Writer writer = Session.Ack(Code.Auction.QA_ItemSalesStandardPrice);
            writer.Write((long)itemNo);
            writer.Write(standardPrice * item.Count);
            writer.Write((long)same.Count);
            session.Send(writer);
            return string.Format("item {0} ({1}) lists for {2}, {3} listed", itemNo, item.Index, standardPrice * item.Count, same.Count);
        }

        /// <summary>
        /// Takes the bag item (its whole stack) into a new listing for the price, for the
        /// commission in money.
        /// </summary>
        private string QA_ItemSalesRegistration(Session session, Reader reader)
        {
            uint npcHandle;
            long itemNo;
            int stackCount;
            long price;
            reader.Read(out npcHandle);
            reader.Read(out itemNo);
            reader.Read(out stackCount);
            reader.Read(out price);
            Character character = session.Character;
            Item item = null == character ? null : character.Bag.Find(i => i.No == (ulong)itemNo);
            if (null == item)
            {
                return session.Refuse(Code.Auction.QA_ItemSalesRegistration, World.ErrorUnknown, "no such bag item " + itemNo);
            }
            if (price <= 0)
            {
                return session.Refuse(Code.Auction.QA_ItemSalesRegistration, World.ErrorUnknown, "no price for item " + itemNo);
            }
            long commission = price * CommissionPercent / 100;
            if (character.Money < commission)
            {
                return session.Refuse(Code.Auction.QA_ItemSalesRegistration, World.ErrorUnknown, "not enough money for the commission (" + character.Money + " < " + commission + ")");
            }
            character.Bag.Remove(item);
            character.Money -= commission;
            Writer transaction = new Writer(Code.Join.SN_Transaction);
            transaction.Write((byte)5);       // RemoveFromBag
            transaction.Write(item.No);
            transaction.Write((byte)1);       // Destroy: the auction holds it
            transaction.Write((byte)Store.Step.SetMoney);
            transaction.Write(character.Money);
            session.Send(transaction);

            Listing listing = Add(character.No, item, price);
            Writer writer = Session.Ack(Code.Auction.QA_ItemSalesRegistration);
            writer.Write(listing.AuctionNo);
            writer.Write(listing.CharNo);
            writer.Write(1);
            writer.Write(listing.Price);
            writer.Write(commission);
            writer.Write(listing.CreateTime);
            item.Write(writer, character.No);
            session.Send(writer);
            return string.Format("{0} lists item {1} ({2} x{3}) for {4} as auction {5}, commission {6}, money {7}", character.Name, item.No, item.Index, item.Count, price, listing.AuctionNo, commission, character.Money);
        }

        /// <summary>
        /// The character's listing goes off sale and its item back into the bag.
        /// </summary>
        private string QA_CancelDeal(Session session, Reader reader)
        {
            long auctionNo;
            reader.Read(out auctionNo);
            Character character = session.Character;
            Listing listing = ListingList.Find(l => l.AuctionNo == auctionNo && null != character && l.CharNo == character.No && !l.SoldOut);
            if (null == listing)
            {
                return session.Refuse(Code.Auction.QA_CancelDeal, World.ErrorUnknown, "no own listing " + auctionNo);
            }
            ListingList.Remove(listing);
            character.Bag.Add(listing.Item);
            session.Send(IntoBag(character, listing.Item));

            Writer writer = Session.Ack(Code.Auction.QA_CancelDeal);
            writer.Write(listing.AuctionNo);
            listing.Item.Write(writer, character.No);
            session.Send(writer);
            return string.Format("{0} withdraws auction {1}, item {2} back in the bag", character.Name, auctionNo, listing.Item.No);
        }

        private static Writer IntoBag(Character character, Item item)
        {
            Writer transaction = new Writer(Code.Join.SN_Transaction);
            transaction.Write((byte)Store.Step.Create);
            item.Write(transaction, character.No);
            transaction.Write((byte)Store.Step.InsertIntoBag);
            transaction.Write(0);             // bind
            transaction.Write(character.No);
            return transaction;
        }

        /// <summary>
        /// For each item index asked (zero pads the page): how many are listed, the lowest and the
        /// highest price; the items that none lists are left out.
        /// </summary>
        private string QA_SearchSellItemSummary(Session session, Reader reader)
        {
            bool itemSalesRegistration;
            reader.Read(out itemSalesRegistration);
            List<ushort> found = new List<ushort>();
            ushort index;
            while (reader.Read(out index))
            {
                if (0 != index && ListingList.Exists(l => l.Item.Index == index && !l.SoldOut) && !found.Contains(index))
                {
                    found.Add(index);
                }
            }
            Writer writer = Session.Ack(Code.Auction.QA_SearchSellItemSummary);
            writer.Write((short)found.Count);
            foreach (ushort each in found)
            {
                List<Listing> same = ListingList.FindAll(l => l.Item.Index == each && !l.SoldOut);
                long min = long.MaxValue;
                long max = 0;
                foreach (Listing listing in same)
                {
                    min = Math.Min(min, listing.Price);
                    max = Math.Max(max, listing.Price);
                }
                writer.Write(each);
                writer.Write((short)same.Count);
                writer.Write(min);
                writer.Write(max);
            }
            session.Send(writer);
            return found.Count + " items listed: " + string.Join(" ", found);
        }

        /// <summary>
        /// The listings of one item, from an auction number on.
        /// </summary>
        private string QA_SearchSellItemDetail(Session session, Reader reader)
        {
            ushort itemIndex;
            long startAuctionNo;
            reader.Read(out itemIndex);
            reader.Read(out startAuctionNo);
            List<Listing> same = ListingList.FindAll(l => l.Item.Index == itemIndex && l.AuctionNo >= startAuctionNo && !l.SoldOut);
            Writer writer = Session.Ack(Code.Auction.QA_SearchSellItemDetail);
            writer.Write((short)same.Count);
            foreach (Listing listing in same)
            {
                Write(writer, listing);
            }
            session.Send(writer);
            return same.Count + " listings of item " + itemIndex;
        }

        /// <summary>
        /// Buys a listing for its price: the money goes, the item comes into the bag.
        /// </summary>
        private string QA_PurchaseItem(Session session, Reader reader)
        {
            long auctionNo;
            reader.Read(out auctionNo);
            Character character = session.Character;
            Listing listing = ListingList.Find(l => l.AuctionNo == auctionNo && !l.SoldOut);
            if (null == character || null == listing)
            {
                return session.Refuse(Code.Auction.QA_PurchaseItem, World.ErrorUnknown, "no listing " + auctionNo);
            }
            if (character.Money < listing.Price)
            {
                return session.Refuse(Code.Auction.QA_PurchaseItem, World.ErrorUnknown, "not enough money (" + character.Money + " < " + listing.Price + ")");
            }
            if (character.Bag.Count >= server.World.BagSize)
            {
                return session.Refuse(Code.Auction.QA_PurchaseItem, World.ErrorUnknown, "bag full");
            }
            // A character's listing stays, sold, until its seller takes the money; the world's goes.
            if (0 == listing.CharNo)
                ListingList.Remove(listing);
            listing.SoldOut = true;
            character.Money -= listing.Price;
            character.Bag.Add(listing.Item);
            Writer transaction = IntoBag(character, listing.Item);
            transaction.Write((byte)Store.Step.SetMoney);
            transaction.Write(character.Money);
            session.Send(transaction);

            Writer writer = Session.Ack(Code.Auction.QA_PurchaseItem);
            listing.Item.Write(writer, character.No);
            session.Send(writer);
            Session seller = server.Sessions(EKind.Game).Find(other => null != other.Character && other.Character.No == listing.CharNo);
            if (null != seller)
            {
                Writer soldOut = new Writer(Code.Auction.SN_AuctionItemSoldOut);
                soldOut.Write(listing.AuctionNo);
                seller.Send(soldOut);
            }
            return string.Format("{0} buys auction {1} (item {2} x{3}) for {4}, money {5}", character.Name, auctionNo, listing.Item.Index, listing.Item.Count, listing.Price, character.Money);
        }

        /// <summary>
        /// One more listing slot for the slot's price in cash, up to the most there are; the new
        /// count follows the ack, then the cash left (NJoin.SN_AdjustCash).
        /// </summary>
        private string QA_TradeItemExtensionSpace(Session session, Reader reader)
        {
            Character character = session.Character;
            Account account = session.Account;
            if (null == character || null == account)
            {
                return session.Refuse(Code.Auction.QA_TradeItemExtensionSpace, World.ErrorUnknown, "not in the field");
            }
            int size;
            ExtensionTree.TryGetValue(character.No, out size);
            if (size >= Logic.NConfig.Static.NLogic.Auction.TradeItemExtensionSpaceMaxSize)
            {
                return session.Refuse(Code.Auction.QA_TradeItemExtensionSpace, World.ErrorUnknown, "already " + size + " slots bought");
            }
            int cost = Logic.NConfig.Static.NLogic.Auction.TradeItemExtensionBuyCash;
            if (account.Cash < cost)
            {
                return session.Refuse(Code.Auction.QA_TradeItemExtensionSpace, World.ErrorUnknown, "cash " + account.Cash + " under " + cost);
            }
            account.Cash -= cost;
            ExtensionTree[character.No] = ++size;
            Writer writer = Session.Ack(Code.Auction.QA_TradeItemExtensionSpace);
            writer.Write(size);
            session.Send(writer);
            Writer cash = new Writer(Code.Join.SN_AdjustCash);
            cash.Write(account.Cash);
            session.Send(cash);
            return string.Format("{0} has {1} more listing slots, cash {2}", character.Name, size, account.Cash);
        }

        /// <summary>
        /// The seller takes the money of a sold listing, which then goes; the answer names the
        /// listing by its item's number, as the client keeps its listings.
        /// </summary>
        private string QA_ReceiveMoney(Session session, Reader reader)
        {
            long auctionNo;
            reader.Read(out auctionNo);
            Character character = session.Character;
            Listing listing = ListingList.Find(l => l.AuctionNo == auctionNo && l.SoldOut && null != character && l.CharNo == character.No);
            if (null == listing)
            {
                return session.Refuse(Code.Auction.QA_ReceiveMoney, World.ErrorUnknown, "no sold own listing " + auctionNo);
            }
            ListingList.Remove(listing);
            character.Money += listing.Price;
            Writer transaction = new Writer(Code.Join.SN_Transaction);
            transaction.Write((byte)Store.Step.SetMoney);
            transaction.Write(character.Money);
            session.Send(transaction);

            Writer writer = Session.Ack(Code.Auction.QA_ReceiveMoney);
            writer.Write((ushort)0);
            writer.Write((long)listing.Item.No);
            writer.Write(listing.AuctionNo);
            writer.Write(listing.Price);
            session.Send(writer);
            return string.Format("{0} takes {1} for auction {2}, money {3}", character.Name, listing.Price, auctionNo, character.Money);
        }
    }
}
