using System;
using SubFlyweight = Logic.NTable.NDynamic.CountLimit.SubFlyweight;

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// Purchase counts of products with a count limit, from the account's stocks.
    /// </summary>
    public static class CountLimit
    {
        /// <summary>
        /// count is how many have been bought under the limit in its current period: 0 with no
        /// stock yet, and 0 again once the period since the stock's initial time has run out
        /// (Forever never runs out). False when there is no limit to read.
        /// </summary>
        public static bool GetCountLimit(SubFlyweight countLimit, out int count)
        {
            count = 0;
            if (null == countLimit || countLimit.IsNull)
            {
                return false;
            }

            Logic.NFeature.NProperty.CountLimit.Stock stock;
            if (false == Logic.Static.Entity.Account.CountLimit.StockTree.TryGetValue(countLimit.Index, out stock))
            {
                return true;
            }

            DateTime periodEnd = DateTime.MaxValue;
            switch (countLimit.InitDuration)
            {
                case SubFlyweight.EInitDuration.Month:   periodEnd = stock.initialTime.AddMonths(1); break;
                case SubFlyweight.EInitDuration.Days_26: periodEnd = stock.initialTime.AddDays(26); break;
                case SubFlyweight.EInitDuration.Days_30: periodEnd = stock.initialTime.AddDays(30); break;
            }
            if (Swift.Infra.Clock.Static.ServerTime.LocalTime() < periodEnd)
            {
                count = stock.count;
            }
            return true;
        }
    }
}
