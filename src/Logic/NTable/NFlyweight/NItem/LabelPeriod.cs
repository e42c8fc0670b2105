/*
 * Defines the LabelPeriod flyweight. Each entry has a code, an index, a Type reference into the
 * PeriodType table, and two sub-flyweights. ExtendCost holds Money and Cash amounts, and
 * ExtendDate holds an Infinite flag and a span from years down to seconds. Every field of both
 * sub-flyweights gets a SetDefault value: 0, or false for Infinite. The Extend hook is empty, so
 * nothing is derived after load.
 */
using System.Collections.Generic;

using Swift.Infra.NFlyweight;


namespace Logic.NTable.NFlyweight.NItem
{
    public class LabelPeriod
    {
		[Flyweight("LabelPeriod")]
        /// LabelPeriod Table
		public class Flyweight : AFlyweight
        {
			public Code Code;
			public Index Index;
            /// <summary>
            /// Resolved by code against PeriodType.Flyweight entries, whose only field is Code.
            /// </summary>
            public CodeRef<NFlyweight.NItem.PeriodType.Flyweight> Type;
            public ExtendCost ExtendCost;
            public ExtendDate ExtendDate;

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
                Type = new CodeRef<NFlyweight.NItem.PeriodType.Flyweight>("Type", this);
                ExtendCost = new ExtendCost("ExtendCost", this);
                ExtendDate = new ExtendDate("ExtendDate", this);
			}
		}
        /// <summary>
        /// Year through Second are separate integers with no SetMin or SetMax calls, unlike
        /// Period.TermDate. Turning them into a single duration is left to the code that reads
        /// them.
        /// </summary>
        public class ExtendDate : SubFlyweight
        {
            public Bool Infinite;
            public Integer Year;
            public Integer Month;
            public Integer Day;
            public Integer Hour;
            public Integer Minute;
            public Integer Second;

            public ExtendDate(string name, AFlyweight flyweight)
                :
                base(name, flyweight)
            {
                Infinite = new Bool("Infinite", this);
                Year = new Integer("Year", this);
                Month = new Integer("Month", this);
                Day = new Integer("Day", this);
                Hour = new Integer("Hour", this);
                Minute = new Integer("Minute", this);
                Second = new Integer("Second", this);

                Infinite.SetDefault(false);
                Year.SetDefault(0);
                Month.SetDefault(0);
                Day.SetDefault(0);
                Hour.SetDefault(0);
                Minute.SetDefault(0);
                Second.SetDefault(0);
            }
        }
        public class ExtendCost : SubFlyweight
        {
            public Integer Money;
            public Integer Cash;

            public ExtendCost(string name, AFlyweight flyweight)
                :
                base(name, flyweight)
            {
                Money = new Integer("Money", this);
                Cash = new Integer("Cash", this);

                Money.SetDefault(0);
                Cash.SetDefault(0);
            }
        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {}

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
