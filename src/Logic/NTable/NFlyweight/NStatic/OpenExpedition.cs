/*
 * Turns each OpenExpedition row, with its Code, Index, opening Hour and Minute and a
 * DurationMinute, into clock times when the row is loaded. OnAfterLoad derives the start and end
 * DateTimes and a set of integers in HHMMSS form: start and end, and five-second windows at the
 * start, five, ten and thirty minutes before it, and at the end. Static is the single shared
 * facade.
 */
using System;

namespace Logic.NTable.NFlyweight.NStatic
{
    // * 파일명 : OpenExpedition
    // * 설  명 : 원정 정보 테이블
    // * 버전   : N1 코드테이블

    public class OpenExpedition
    {
        [Swift.Infra.NFlyweight.Flyweight("OpenExpedition")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Code Code;
            public readonly Swift.Infra.NFlyweight.Index Index;
            public readonly Swift.Infra.NFlyweight.Integer Hour;
            public readonly Swift.Infra.NFlyweight.Integer Minute;
            public readonly Swift.Infra.NFlyweight.Integer DurationMinute;

            /// <summary>
            /// Filled only by OnAfterLoad; startTime begins as the default DateTime, midnight on
            /// the first day of year 1, so only the added hour and minute count.
            /// </summary>
            public DateTime startTime;
            public int startConvertTime;
            public int startNotiConvertTime;
            public int StartFiveAgoConvertTime;
            public int StartTenAgoConvertTime;
            public int StartThirtyAgoConvert;
            public int StartEndNotifyConvert;

            public DateTime endTime;
            public int endConvertTime;
            public int endNotiConvertTime;
            public int endFiveAgoConvertTime;
            public int endTenAgoConvertTime;
            public int endThirtyAgoConvert;
            public int endEndNotifyConvert;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Hour = new Swift.Infra.NFlyweight.Integer("Hour", this);
                Minute = new Swift.Infra.NFlyweight.Integer("Minute", this);
                DurationMinute = new Swift.Infra.NFlyweight.Integer("DurationMinute", this);
            }
        }

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            #region implemented abstract members of IExtend

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                var OpenExpedition = flyweight as Flyweight;

                int OpenHour = OpenExpedition.Hour.Value;
                int OpenMinute = OpenExpedition.Minute.Value;

                // Example: Hour 20, Minute 0 gives startTime 20:00 on that first day.
                OpenExpedition.startTime = OpenExpedition.startTime.AddHours(OpenHour);
                OpenExpedition.startTime = OpenExpedition.startTime.AddMinutes(OpenMinute);

                // The duration is split into hours and minutes, and endHours %= 24 then drops
                // whole days, so 1500 minutes (25 h) becomes 1 h 0 min; with DurationMinute 90 and
                // a 20:00 start, endTime is 21:30.
                int endHours = OpenExpedition.DurationMinute.Value / 60;
                int endMinutes = OpenExpedition.DurationMinute.Value % 60;

                endHours %= 24;

                OpenExpedition.endTime = OpenExpedition.startTime;

                OpenExpedition.endTime = OpenExpedition.endTime.AddHours(endHours);
                OpenExpedition.endTime = OpenExpedition.endTime.AddMinutes(endMinutes);

                // Clock times are packed as HH*10000 + MM*100 + SS; here seconds are left out, so
                // 20:00 gives 200000 and 21:30 gives 213000.
                OpenExpedition.startConvertTime = (OpenExpedition.startTime.Hour * 10000) + (OpenExpedition.startTime.Minute * 100);
                OpenExpedition.endConvertTime = (OpenExpedition.endTime.Hour * 10000) + (OpenExpedition.endTime.Minute * 100);

                var StartTime = OpenExpedition.startTime;
                // Each notice window ends five seconds after its start, and only the end values
                // keep seconds: a 20:00 start yields 200000 to 200005.
                var EndTime = StartTime.AddSeconds(5);
                OpenExpedition.startNotiConvertTime = (StartTime.Hour * 10000) + (StartTime.Minute * 100);
                OpenExpedition.endNotiConvertTime = (EndTime.Hour * 10000) + (EndTime.Minute * 100) + EndTime.Second;

                // The earlier offsets are subtracted from startTime moved one day ahead. An
                // opening before 00:30 therefore wraps to the previous day's clock, and only its
                // hour and minute are kept.
                StartTime = OpenExpedition.startTime.AddDays(1).AddMinutes(-5);
                EndTime = StartTime.AddSeconds(5);
                // With a 20:00 start this gives 195500 and 195505.
                OpenExpedition.StartFiveAgoConvertTime = (StartTime.Hour * 10000) + (StartTime.Minute * 100);
                OpenExpedition.endFiveAgoConvertTime = (EndTime.Hour * 10000) + (EndTime.Minute * 100) + EndTime.Second;

                // Adding a day first keeps the subtraction above DateTime.MinValue: for a 00:05
                // start, subtracting ten minutes from the first day of year 1 would throw, while
                // the shifted value gives 23:55, stored as 235500 with window end 235505.
                StartTime = OpenExpedition.startTime.AddDays(1).AddMinutes(-10);
                EndTime = StartTime.AddSeconds(5);
                OpenExpedition.StartTenAgoConvertTime = (StartTime.Hour * 10000) + (StartTime.Minute * 100);
                OpenExpedition.endTenAgoConvertTime = (EndTime.Hour * 10000) + (EndTime.Minute * 100) + EndTime.Second;

                // Thirty minutes ahead of 20:00 is 19:30, giving 193000 and 193005.
                StartTime = OpenExpedition.startTime.AddDays(1).AddMinutes(-30);
                EndTime = StartTime.AddSeconds(5);
                OpenExpedition.StartThirtyAgoConvert = (StartTime.Hour * 10000) + (StartTime.Minute * 100);
                OpenExpedition.endThirtyAgoConvert = (EndTime.Hour * 10000) + (EndTime.Minute * 100) + EndTime.Second;

                // The end notice uses endTime directly, so a 21:30 end gives 213000 and 213005.
                StartTime = OpenExpedition.endTime;
                EndTime = StartTime.AddSeconds(5);
                OpenExpedition.StartEndNotifyConvert = (StartTime.Hour * 10000) + (StartTime.Minute * 100);
                OpenExpedition.endEndNotifyConvert = (EndTime.Hour * 10000) + (EndTime.Minute * 100) + EndTime.Second;

            }

            public void OnAfterLink()
            {
                foreach(Swift.Infra.NFlyweight.AFlyweight afr in Static.Instance.Container)
                {
                    Flyweight Select = afr as Flyweight;
                }
            }

            public void OnAfterValidate()
            {
            }
            #endregion
        }

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
