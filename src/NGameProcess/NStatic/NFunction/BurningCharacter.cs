using Flyweight = Logic.NTable.NFlyweight.NEvent.BurningCharacter.Flyweight;
using AccountLimiter = Logic.NFeature.NProperty.AccountLimiter;

namespace NGameProcess.NStatic.NFunction
{
    public static class BurningCharacter
    {
        /// <summary>
        /// Returns the burning character event active at the current server-local time, or null.
        /// </summary>
        public static Flyweight GetActive()
        {
            global::System.DateTime serverTime = global::Swift.Infra.Clock.Static.ServerTime.LocalTime();
            return global::Logic.NTable.NFlyweight.NEvent.BurningCharacter.Static.Instance.GetActive(serverTime);
        }

        /// <summary>
        /// The character the account has given the active event to, from the account's burning
        /// stock; 0 when no event is active or none has been given yet.
        /// </summary>
        public static long GetApplyCharNo()
        {
            Flyweight active = GetActive();
            if (null == active)
            {
                return 0;
            }
            AccountLimiter.Stock stock = Logic.Static.Entity.Account.AccountLimiter.Search(AccountLimiter.EType.burningCharacter, (int)active.Index.Value);
            return null == stock ? 0 : stock.key;
        }

        /// <summary>
        /// True when the active event applies to the server group: listed, or listed as group 0
        /// (every group).
        /// </summary>
        public static bool IsApplyServer(int groupIndex)
        {
            Flyweight active = GetActive();
            return null != active && (active.ApplyGlobal || active.ApplyServerTree.ContainsKey(groupIndex));
        }
    }
}
