/*
 * Reads and writes the account's ring event data, all keyed by the event number in the
 * RingEventStart time record. Two account limiter records exist per event number. The ringEvent
 * record holds the state in key, the accumulated seconds in value and the last accumulation time
 * in RunTime. The ringEventItem record holds the character number in key, the item's upgrade level
 * in value and its last update time in dataTime. When a record is missing, accessors return a
 * default (MinValue, 0, Run, false or null) or change nothing. Period and end checks count days
 * from the daily reset hour in the event's Ring table row, with server time moved forward by
 * DevRingEventDays.
 */
using Logic.NConfig;
using Logic.NFeature.NProperty;
using Ring = Logic.NTable.NFlyweight.NDuty.Ring;
using static Logic.Static;
using Swift.Infra;
using System;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// 링이벤트
    /// </summary>
    public class RingEvent
    {
        /// <summary>
        /// These values are stored as ints in the ringEvent record's key, so their order fixes the
        /// stored numbers: Run 0, PossibleUpgrade 1, FinishedUpgrade 2.
        /// </summary>
        public enum RingEventState
        {
            Run,
            PossibleUpgrade,
            FinishedUpgrade,
        }

        /// <summary>
        /// 시작 시간
        /// </summary>
        public static DateTime GetStartTime()
        {
            // Without a start record the event counts as not started, and the returned MinValue is
            // what GetRingEventPeriod and IsEnd check for.
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return DateTime.MinValue;
            }

            return stock.dateTime;
        }

        /// <summary>
        /// 이벤트 번호
        /// </summary>
        public static int GetEventIndex()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return 0;
            }

            // The subType is the event number that every limiter and table lookup in this class
            // uses as its key.
            return stock.subType;
        }

        /// <summary>
        /// 링 이벤트 캐릭터 번호
        /// </summary>
        public static ulong GetCharNo()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return 0;
            }

            // The character number lives in the key of the ringEventItem record and is widened to
            // ulong.
            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEventItem, stock.subType);
            if (accountLimiterStock == null)
            {
                return 0;
            }

            return (ulong)accountLimiterStock.key;
        }


        /// <summary>
        /// 이벤트 아이템의 강화레벨
        /// </summary>
        public static int GetEventItemLevel()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if(stock == null)
            {
                return 0;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEventItem, stock.subType);
            if(accountLimiterStock == null)
            {
                return 0;
            }

            return accountLimiterStock.value;
        }

        /// <summary>
        /// 이벤트 누적 시간
        /// </summary>
        public static int GetAccumulatedtLoginSecond()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return 0;
            }

            // Accumulated seconds come from the ringEvent record, not the ringEventItem one.
            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return 0;
            }

            return accountLimiterStock.value;
        }

        /// <summary>
        /// 링 이벤트 상태 확인용
        /// key     0 : 일반상태
        ///         1 : 클리어 후 다음 시간 판정전 상태
        ///         2 : 아이템 최대 강화
        /// </summary>
        public static RingEventState GetRingEventState()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return RingEventState.Run;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return RingEventState.Run;
            }

            // The stored key is cast directly to RingEventState, and a missing record reads as
            // Run.
            return (RingEventState)accountLimiterStock.key;
        }

        /// <summary>
        /// Returns the latest reset boundary at or before checkTime. With resetHour 6, 10:00 on the
        /// 5th gives 06:00 on the 5th, and 03:00 on the 5th gives 06:00 on the 4th; minutes are
        /// ignored, so 06:30 still gives 06:00 that day.
        /// </summary>
        public static DateTime GetRecentResetTime(DateTime checkTime, int resetHour)
        {
            if (checkTime.Hour >= resetHour)
            {
                return checkTime.Date.AddHours(resetHour);
            }
            else
            {
                return checkTime.Date.AddHours(resetHour).AddDays(-1);
            }
        }

        /// <summary>
        /// Counts event days, with day 1 starting at the reset boundary on or before the start.
        /// With resetHour 6, a start at 08:00 on the 1st and a check at 05:00 on the 3rd give
        /// boundaries 06:00 on the 1st and 06:00 on the 2nd, so the result is 1 + 1 = 2.
        /// </summary>
        public static int GetRingEventPeriod()
        {
            DateTime startTime = GetStartTime();
            if(startTime == DateTime.MinValue)
            {
                return 0;
            }

            Ring.Flyweight eventData = GetFlyweight();
            if(eventData == null)
            {
                return 0;
            }

            DateTime checkTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // DevRingEventDays moves the check time forward by that many days; a value of 0 leaves
            // the server time unchanged.
            checkTime = checkTime.AddDays(Entity.Account.AccountLimiter.DevRingEventDays);

            var recentStartTime = GetRecentResetTime(startTime, eventData.ResetHour.Value);
            var checkRecentTime = GetRecentResetTime(checkTime, eventData.ResetHour.Value);

            // The int cast drops any fraction of a day from the difference.
            return (int)(checkRecentTime - recentStartTime).TotalDays + 1;
        }
        
        /// <summary>
        /// Returns true once the check time reaches PeriodDays days after the first reset boundary.
        /// With resetHour 6, a start at 08:00 on the 1st and PeriodDays 7, the event ends at 06:00
        /// on the 8th. Without a start record or table row, the event reports as not ended.
        /// </summary>
        public static bool IsEnd()
        {
            DateTime startTime = GetStartTime();
            if (startTime == DateTime.MinValue)
            {
                return false;
            }

            Ring.Flyweight eventData = GetFlyweight();
            if (eventData == null)
            {
                return false;
            }

            DateTime checkTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            checkTime = checkTime.AddDays(Entity.Account.AccountLimiter.DevRingEventDays);

            DateTime recentStartTime = GetRecentResetTime(startTime, eventData.ResetHour.Value);
            return checkTime >= recentStartTime.AddDays(eventData.PeriodDays.Value);
        }

        public static int GetEventItemIndex()
        {
            // This is a fixed item index, not one read from the event's table row.
            return 11694;
        }

        /// <summary>
        /// Compares the ringEventItem level with the upgrade max level of the event's item. A
        /// missing table row or item reads as not maxed, and a missing limiter record gives a level
        /// of 0.
        /// </summary>
        public static bool IsMaxUpgrade()
        {
            Ring.Flyweight eventData = GetFlyweight();
            if (eventData == null)
            {
                return false;
            }

            if(eventData.Item == null)
            {
                return false;
            }
            
            return GetEventItemLevel() >= eventData.Item.Equip.Upgrade.MaxLevel;
        }

        /// <summary>
        /// 이벤트의 상태 변경
        /// 0 : 일반 상태 
        /// 1 : 강화가 가능해진 상태
        /// 2 : 강화 완료된 상태
        /// </summary>
        public static void SetRingEventState(RingEventState state)
        {
            // Stores the state as its int value in the ringEvent key; without the records nothing
            // changes.
            var stock = Entity.Account.TimeRecord.RingEventStart;

            if (stock == null)
            {
                return;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if(accountLimiterStock == null)
            {
                return;
            }
            accountLimiterStock.key = (int)state;

        }

        /// <summary>
        /// 이벤트의 누적 강화 시간을 설정
        /// value : 몇초 추가할지
        /// </summary>
        public static void SetAccumulatedtLoginSecond(int value)
        {
            // Adds value to the stored seconds instead of replacing them, so 300 stored plus a
            // value of 60 gives 360; ResetAccumulatedtLoginSecond sets the total back to 0.
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return;
            }

            accountLimiterStock.value += value;
        }

        public static void ResetAccumulatedtLoginSecond()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return;
            }

            accountLimiterStock.value = 0;
        }

        /// <summary>
        /// 이벤트의 누적 강화 시간(마지막)
        /// </summary>
        public static DateTime GetAccumulatedtLoginTime()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return DateTime.MinValue;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return DateTime.MinValue;
            }

            return accountLimiterStock.RunTime;
        }

        /// <summary>
        /// 이벤트의 누적 강화 시간 시간 저장
        /// </summary>
        public static void SetAccumulatedtLoginTime(DateTime time)
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return;
            }

            accountLimiterStock.RunTime = time;
        }

        public static Ring.Flyweight GetFlyweight()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return null;
            }

            // Looks up the Ring table row by event number; the as cast gives null for a result of
            // another type.
            return Ring.Static.Instance.Container.Search(stock.subType) as Ring.Flyweight;
        }
        /// <summary>
        /// 이벤트 아이템의 강화 레벨 설정
        /// </summary>
        public static void SetEventItemLevel(int level)
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEventItem, stock.subType);
            if (accountLimiterStock == null)
            {
                return;
            }

            // The level is overwritten, unlike the seconds, which SetAccumulatedtLoginSecond adds
            // to.
            accountLimiterStock.value = level;
        }

        public static DateTime GetEventLastUpdateTime()
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return DateTime.MinValue;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEventItem, stock.subType);
            if (accountLimiterStock == null)
            {
                return DateTime.MinValue;
            }

            // The item record's time is kept in dataTime, apart from the ringEvent record's
            // RunTime.
            return accountLimiterStock.dataTime;
        }

        public static void SetEventLastUpdateTime(DateTime time)
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEventItem, stock.subType);
            if (accountLimiterStock == null)
            {
                return;
            }

            accountLimiterStock.dataTime = time;
        }

        /// <summary>
        /// Tells whether RunTime lies before the latest reset boundary at or before time. A
        /// PossibleUpgrade state returns false whatever the times are, as do missing records or a
        /// missing table row. With resetHour 6 and a time of 10:00 on the 5th, a RunTime of 23:00
        /// on the 4th gives true and 07:00 on the 5th gives false.
        /// </summary>
        public static bool IsReset(DateTime time)
        {
            var stock = Entity.Account.TimeRecord.RingEventStart;
            if (stock == null)
            {
                return false;
            }

            var accountLimiterStock = Entity.Account.AccountLimiter.Search(AccountLimiter.EType.ringEvent, stock.subType);
            if (accountLimiterStock == null)
            {
                return false;
            }

            if((RingEventState)accountLimiterStock.key == RingEvent.RingEventState.PossibleUpgrade)
            {
                return false;
            }

            Ring.Flyweight eventData = GetFlyweight();
            if (eventData == null)
            {
                return false;
            }

            DateTime recentTime = GetRecentResetTime(time, eventData.ResetHour.Value);
            
            return accountLimiterStock.RunTime < recentTime;
        }
    }
}
