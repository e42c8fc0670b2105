/*
 * Plain container of auction values with no behaviour; callers set and read its public fields
 * directly, and the EType flag marks whether it carries summary or detail data.
 */
using System;
using static Logic.NFeature.NProperty.Auction;

namespace NGameProcess.NField.NFunction.NAuction
{
    public class SortData
    {
        /// <summary>
        /// The enum is int-backed with explicit values, so a cast maps summary to 0 and detail to
        /// 1.
        /// </summary>
        public enum EType : int
        {
            summary = 0,
            detail = 1,
        }
        public EType type;
        public UInt16 itemIndex;
        public int level;
        public long maxPrice;
        public long minPrice;
        public int grade;
        public int starforce;
        public int ceilingPrice;
        public int decliningPrice;
        public AuctionItem auctionItem;
    }
}
