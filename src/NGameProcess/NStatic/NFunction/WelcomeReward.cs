/*
 * Looks up the welcome reward event active at the server's local time and, for the reward, the
 * account's stored count for that event. GetReward uses the value of the account limiter stock as
 * a key into the event's reward table. It returns null when no event is active, when no stock
 * exists, or when no reward has that key.
 */
using System;
using static Logic.NFeature.NProperty.AccountLimiter;
using Logic.NPerform.NGame.NEvent;
using Logic.NTable.NDynamic;
using Flyweight = Logic.NTable.NFlyweight.NEvent.WelcomeReward.Flyweight;
using Swift.Infra;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    public static class WelcomeReward
    {
        public static Flyweight GetActive()
        {
            global::System.DateTime serverTime = global::Swift.Infra.Clock.Static.ServerTime.LocalTime();
            return global::Logic.NTable.NFlyweight.NEvent.WelcomeReward.Static.Instance.GetActive(serverTime);
        }

        public static Flyweight.RewardElement GetReward()
        {
            global::System.DateTime serverTime = global::Swift.Infra.Clock.Static.ServerTime.LocalTime();
            Flyweight welcomeData = global::Logic.NTable.NFlyweight.NEvent.WelcomeReward.Static.Instance.GetActive(serverTime);
            if (welcomeData == null)
            {
                return null;
            }

            // The stock is found by the welcome reward type together with the event's index.
            Stock welcomeStock = Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.welcomeReward, (int)welcomeData.Index.Value);
            if (welcomeStock == null)
            {
                return null;
            }

            Flyweight.RewardElement reward = null;
            // TryGetValue leaves reward null on a miss; for example, a stock value of 2 returns
            // the entry keyed 2 if there is one.
            welcomeData.RewardTree.TryGetValue(welcomeStock.value, out reward);

            return reward;
        }
    }
}
