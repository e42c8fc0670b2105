/*
 * Defines the ItemPeriod flyweight: a code, an index and two nullable sub-flyweights. TermDate is
 * a relative span in days, hours, minutes and seconds. FixedData is an end date and time given as
 * year through second. Both set min and max bounds on every component. After load, the Extend hook
 * packs a non-null TermDate into one integer, changeTermDate, with two decimal digits for each
 * unit below the day.
 */
using System;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NItem
{
	public class Period
	{
		public class TermDate : SubFlyweight
		{
			public Integer Day;
			public Integer Hour;
			public Integer Minute;
			public Integer Second;

            /// <summary>
            /// Set by Extend.OnAfterLoad to days*1000000 + hours*10000 + minutes*100 + seconds. It
            /// stays 0 when TermDate.Null is true.
            /// </summary>
            public int changeTermDate;

			public TermDate(string name, AFlyweight flyweight)
				:
				base(name, flyweight)
			{
				Day = new Integer("Day", this);
				Hour = new Integer("Hour", this);
				Minute = new Integer("Minute", this);
				Second = new Integer("Second", this);

                Day.SetMin(0);
                Day.SetMax(365*5); // 5 years
                // With values inside these bounds, hours, minutes and seconds each fit in two
                // decimal digits of changeTermDate. The largest day count, 1825, gives a packed
                // value of at most 1825235959, which is below int.MaxValue.
                Hour.SetMin(0);
                Hour.SetMax(23);
                Minute.SetMin(0);
                Minute.SetMax(59);
                Second.SetMin(0);
                Second.SetMax(59);
			}
		}

        public class FixedData : SubFlyweight
        {
            public Integer EndYear;
            public Integer EndMonth;
            public Integer EndDay;
            public Integer EndHour;
            public Integer EndMinute;
            public Integer EndSecond;
            
            public FixedData(string name, AFlyweight flyweight)
                :
                base(name, flyweight)
            {
                EndYear = new Integer("EndYear", this);
                EndMonth = new Integer("EndMonth", this);
                EndDay = new Integer("EndDay", this);
                EndHour = new Integer("EndHour", this);
                EndMinute = new Integer("EndMinute", this);
                EndSecond = new Integer("EndSecond", this);

                EndYear.SetMin(2015);
                EndYear.SetMax(2900);
                EndMonth.SetMin(1);
                EndMonth.SetMax(12);
                EndDay.SetMin(1);
                EndDay.SetMax(31);
                EndHour.SetMin(0);
                EndHour.SetMax(23);
                EndMinute.SetMin(0);
                EndMinute.SetMax(59);
                EndSecond.SetMin(0);
                EndSecond.SetMax(59);
            }
        }

		[Flyweight("ItemPeriod")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			public TermDate TermDate;
            public FixedData FixedData;

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				TermDate = new TermDate("TermDate", this);
                FixedData = new FixedData("FixedData", this);

                TermDate.SetNullable();
                FixedData.SetNullable();
			}
		}
		class Extend : IExtend
		{
			public Extend() { }
			public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
                Flyweight instance = (Flyweight)flyweight;

                // Only TermDate gets a derived value. FixedData is left as loaded.
                if (!instance.TermDate.Null)
                {
                    int d = instance.TermDate.Day.Value;
                    int h = instance.TermDate.Hour.Value;
                    int m = instance.TermDate.Minute.Value;
                    int s = instance.TermDate.Second.Value;

                    // Example: 3 days, 4 hours, 5 minutes, 6 seconds gives 3*1000000 + 4*10000 +
                    // 5*100 + 6 = 3040506.
                    instance.TermDate.changeTermDate = d * 1000000 + h * 10000 + m * 100 + s;
                }
			}
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
		}

		public class Static : Facade<Flyweight>
		{
			static Static instance = new Static();
			public static Static Instance
			{
				get { return instance; }
			}

			public Static() : base(new Extend()) { }
		}
	}
}
