/*
 * Holds the Disassemble table, where each row has a Code, a Cost, a list of Result entries and
 * three Goldleaf integers. Each Result points at an Item row by code and carries Min, Max and Rate
 * values. Its CodeRef property turns that code into the Item table's binary row on first use. The
 * Extend hooks do nothing, so rows keep what the facade loads, and Static is the shared singleton
 * facade.
 */
namespace Logic.NTable.NFlyweight.NStatic
{
    // * 테이블               : Disassemble
    // * 설명                : 분해 재료 획득
    // * 관련 JSON 반출 파일 : Disassemble.json
    // * 버전                : 1

    public class Disassemble
    {
        public class Result : Swift.Infra.NFlyweight.AElement
        {
            /// <summary>
            /// Kept private; outside code reaches the referenced item through CodeRef instead of
            /// the raw code column.
            /// </summary>
            Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> Code;
            public readonly Swift.Infra.NFlyweight.Integer Min;
            public readonly Swift.Infra.NFlyweight.Integer Max;
            public readonly Swift.Infra.NFlyweight.Integer Rate;

            /// <summary>
            /// Cache for CodeRef; null until the first lookup that finds a row.
            /// </summary>
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;

            public Result()
            {
                Code = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("Code", this);
                Min = new Swift.Infra.NFlyweight.Integer("Min", this);
                Max = new Swift.Infra.NFlyweight.Integer("Max", this);
                Rate = new Swift.Infra.NFlyweight.Integer("Rate", this);
            }

            /// <summary>
            /// Looks the code up in the Item facade's BinaryContainer once and reuses the result;
            /// if SearchCode returns null, nothing is cached and the search runs again on the next
            /// read.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight CodeRef
            {
                get
                {
                    if (item == null)
                    {
                        item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(Code.Value);
                    }

                    return item;
                }
            }
        }

        [Swift.Infra.NFlyweight.Flyweight("Disassemble")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Code Code;
            public readonly Swift.Infra.NFlyweight.Integer Cost;
            public readonly Swift.Infra.NFlyweight.Elements<Result> Result;
            public readonly Swift.Infra.NFlyweight.Integer GoldleafMin;
            public readonly Swift.Infra.NFlyweight.Integer GoldleafMax;
            public readonly Swift.Infra.NFlyweight.Integer GoldleafRate;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Cost = new Swift.Infra.NFlyweight.Integer("Cost", this);
                Result = new Swift.Infra.NFlyweight.Elements<Result>("Result", this);
                GoldleafMin = new Swift.Infra.NFlyweight.Integer("GoldleafMin", this);
                GoldleafMax = new Swift.Infra.NFlyweight.Integer("GoldleafMax", this);
                GoldleafRate = new Swift.Infra.NFlyweight.Integer("GoldleafRate", this);

                // The Goldleaf trio shares a default of 0, unlike Cost and the Result list, which
                // get no default here.
                GoldleafMin.SetDefault(0);
                GoldleafMax.SetDefault(0);
                GoldleafRate.SetDefault(0);
            }
        }

        /// <summary>
        /// No hooks are needed for this table; each method is empty.
        /// </summary>
        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            #region implemented abstract members of IExtend

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static: Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
