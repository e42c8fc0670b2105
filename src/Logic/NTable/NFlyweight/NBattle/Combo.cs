/*
 * Defines the "Combo" table rows: each row has a Code and a list of State elements holding
 * MinValue and MaxValue. After a row loads, the Extend hook stores the largest MaxValue among its
 * states in MaxCount. The Static singleton is the facade through which rows are reached, and it is
 * built with that hook.
 */
namespace Logic.NTable.NFlyweight.NBattle
{
    using Swift;
    using Swift.Infra.NFlyweight;
    using System.Collections.Generic;

    public class Combo
    {
        [Flyweight("Combo")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Elements<State> StateElements;

            public Flyweight()
            {
                this.Code = new Code("Code", this);
                this.StateElements = new Elements<State>("State", this);
                // Zero is also the final value when a row has no states or every MaxValue is zero
                // or below, because the scan only ever raises it.
                this.MaxCount = 0;
            }

            public int MaxCount { get; set; }

            public class State : AElement
            {
                public Integer MaxValue;
                public Integer MinValue;

                public State()
                {
                    this.MinValue = new Integer("MinValue", this);
                    this.MaxValue = new Integer("MaxValue", this);
                }
            }
        }

        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight flyweight2 = flyweight as Flyweight;
                // Running maximum: with states whose MaxValue is 3, 5 and 4, MaxCount goes 0, then
                // 3, then 5, and stays 5.
                foreach (Flyweight.State curt in flyweight2.StateElements)
                {
                    if (curt.MaxValue.Value > flyweight2.MaxCount)
                    {
                        flyweight2.MaxCount = curt.MaxValue.Value;
                    }
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            private static Static instance = new Static();

            public Static() : base(new Extend())
            {
            }

            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }
        }
    }
}
