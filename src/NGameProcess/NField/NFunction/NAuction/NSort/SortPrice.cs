/*
 * Orders auction items by ascending sell price for use with a generic sort; items with equal
 * prices compare as equal, so their relative order is left to the sorter.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction.NAuction.NSort
{
    public class SortPrice : System.Collections.Generic.IComparer<Logic.NFeature.NProperty.Auction.AuctionItem>
    {

        public SortPrice() { }
        public int Compare(Logic.NFeature.NProperty.Auction.AuctionItem auction1, Logic.NFeature.NProperty.Auction.AuctionItem auction2)
        {
            return auction1.SellPrice.CompareTo(auction2.SellPrice);
        }
    }
}
