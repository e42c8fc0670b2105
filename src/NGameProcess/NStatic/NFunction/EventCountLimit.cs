using System;
using Flyweight = Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.Flyweight;
using EDuration = Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.EDuration;

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// Purchase counts of event shop items with an event count limit.
    /// </summary>
    public static class EventCountLimit
    {
        /// <summary>
        /// How many have been bought under the limit today (Daily), this month (Monthly) or ever
        /// (Forever), from the account's stock; 0 without one.
        /// </summary>
        public static int GetCount(Flyweight flyweight)
        {
            Logic.NFeature.NProperty.EventCountLimit.Stock stock;
            if (false == Logic.Static.Entity.Account.EventCountLimit.StockTree.TryGetValue(flyweight.Index.Value, out stock))
            {
                return 0;
            }

            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            switch (flyweight.eDuration)
            {
                case EDuration.Daily:
                    return stock.initialTime.Date == now.Date ? stock.count : 0;
                case EDuration.Monthly:
                    return stock.initialTime.Year == now.Year && stock.initialTime.Month == now.Month ? stock.count : 0;
            }
            return stock.count;
        }
    }
}
