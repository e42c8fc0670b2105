/*
 * On each Update, drives the ring event. It picks the active ring from the ring table once, then
 * accumulates login seconds through RingEvent and refreshes the gauge, text and upgrade button in
 * the combined duty popup. The current time is server local time shifted by the account limiter's
 * day offset. Ring selection runs only on the first update that passes the readiness checks. It
 * first looks for a ring whose window contains now; if none, and RingEvent is not ended, it looks
 * for a ring whose window contains the event's stored start time. Accumulation runs only while a
 * ring is active, the popup control exists and the state is Run. Reaching the required minutes
 * moves the state to PossibleUpgrade.
 */
using System;
using UnityEngine;
using NGameProcess.NField.NFunction;

namespace NGameObject.NObject.NField
{
    public class DutyRing
    {
        public const int RingEventItemIndex = 11873;
        private Logic.NTable.NFlyweight.NDuty.Ring.Flyweight activeRing = null;

        /// <summary>
        /// Set after the first selection attempt, so the ring table is scanned at most once. If no
        /// ring is found then, activeRing stays null for the rest of this object's life.
        /// </summary>
        private bool isRunCheck = false;

        public Logic.NTable.NFlyweight.NDuty.Ring.Flyweight ActiveRing
        {
            get { return activeRing; }
        }

        public void Update()
        {
            Field field = Static.Instance.Field;
            if (field == null || field.MainInterface == null || null == field.MainInterface.Control || field.PC == null || field.PC.LogicAgent == null) return;
            if (!Logic.Static.Entity.IsRun) return;

            DateTime nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            #region 경과시간 갱신
            // Shifted by DevRingEventDays whole days. With an offset of 0, the server time is used
            // unchanged.
            nowTime = nowTime.AddDays(Logic.Static.Entity.Account.AccountLimiter.DevRingEventDays);
            #endregion

            #region Ring 베이스 On/Off 체크 & 이벤트 open 체크
            if (!isRunCheck)
            {
                if (activeRing == null)
                {
                    foreach (Logic.NTable.NFlyweight.NDuty.Ring.Flyweight ring in Logic.NTable.NFlyweight.NDuty.Ring.Static.Instance.Container)
                    {
                        if (nowTime >= ring.StartTime.Value && nowTime < ring.EndTime.Value)
                        {
                            activeRing = ring;
                            break;
                        }
                    }
                }

                // Fallback used when no ring window contains now: matches rings against the stored
                // event start time instead of the current time.
                if (activeRing == null && !RingEvent.IsEnd())
                {
                    foreach (Logic.NTable.NFlyweight.NDuty.Ring.Flyweight ring in Logic.NTable.NFlyweight.NDuty.Ring.Static.Instance.Container)
                    {
                        if (RingEvent.GetStartTime() >= ring.StartTime.Value && RingEvent.GetStartTime() < ring.EndTime.Value)
                        {
                            activeRing = ring;
                            break;
                        }
                    }
                }
                isRunCheck = true;
            }
            #endregion

            #region Ring 이벤트 로그인 누적 시간
            if (activeRing != null && 
                field.CombinedDutyPopup != null &&
                field.CombinedDutyPopup.Control != null)
            {
                // field 시작 후 또 다시 이벤트 기간이 왔다면
                if (RingEvent.IsReset(nowTime))
                {
                    RingEvent.SetRingEventState(RingEvent.RingEventState.Run);
                    RingEvent.ResetAccumulatedtLoginSecond();
                    RingEvent.SetAccumulatedtLoginTime(nowTime);
                }
                
                if (RingEvent.GetRingEventState() == RingEvent.RingEventState.Run)
                {
                    NGameObject.NControl.NCombinedDuty.NEvent.Event combinedDutyEvent = field.CombinedDutyPopup.Control.Event;

                    #region Ring Control 갱신
                    // Skipped when the reference time's seconds field equals now's, or when the
                    // reference is not earlier than now.
                    if (RingEvent.GetAccumulatedtLoginTime().Second != nowTime.Second && RingEvent.GetAccumulatedtLoginTime() < nowTime)
                    {
                        // Whole elapsed seconds are passed on, and the reference time advances by
                        // the same whole amount, so the fraction of a second left over counts
                        // toward the next update.
                        TimeSpan elapsedTime = nowTime - RingEvent.GetAccumulatedtLoginTime();
                        RingEvent.SetAccumulatedtLoginSecond((int)elapsedTime.TotalSeconds);
                        DateTime accumulated = RingEvent.GetAccumulatedtLoginTime().AddSeconds((int)elapsedTime.TotalSeconds);
                        RingEvent.SetAccumulatedtLoginTime(accumulated);

                        // The gauge uses whole minutes. For example, 750 accumulated seconds with
                        // RequireMinutes 30 give 12 minutes, a ratio of 0.4 and 40 percent in the
                        // text.
                        int accumulatedMinutes = RingEvent.GetAccumulatedtLoginSecond() / 60;
                        float gaugeRatio = (float)accumulatedMinutes / field.DutyRing.ActiveRing.RequireMinutes.Value;
                        combinedDutyEvent.Ring.GagueSlider.SetValue(gaugeRatio);

                        string gaugeFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_GagueText");
                        // The int cast truncates the percentage, so 39.9 shows as 39.
                        int percent = (int)((float)accumulatedMinutes / field.DutyRing.ActiveRing.RequireMinutes.Value * 100f);
                        string gaugeText = string.Format(gaugeFormat, percent.ToString(), accumulatedMinutes.ToString());
                        combinedDutyEvent.Ring.ConnectTime.SetText(gaugeText, false);
                    }
                    #endregion

                    #region record 갱신 & 업그레이드 버튼 갱신
                    // Seconds are compared against RequireMinutes times 60. For example, 30
                    // required minutes need 1800 accumulated seconds before the state moves to
                    // PossibleUpgrade.
                    if (RingEvent.GetAccumulatedtLoginSecond() >= field.DutyRing.ActiveRing.RequireMinutes.Value * 60
                                        && RingEvent.GetRingEventState() == RingEvent.RingEventState.Run)
                    {
                        RingEvent.SetRingEventState(RingEvent.RingEventState.PossibleUpgrade);

                        if (RingEvent.GetRingEventState() == RingEvent.RingEventState.PossibleUpgrade)
                        {
                            combinedDutyEvent.Ring.UpgradeButton.SetState(true, true);
                        }
                        else
                        {
                            combinedDutyEvent.Ring.UpgradeButton.SetState(false, true);
                        }
                    }
                    #endregion
                }
            }
            #endregion
        }
    }
}
