/*
 * Declares the client-side ItemPeriodType table, paired with the Logic PeriodType table in the
 * same way as the client Period table. The facade pairs the two containers, and the Logic property
 * returns each row's partner. Validation compares the row counts. On a mismatch it also walks the
 * Logic Period container and reports a link failure for each entry with no pair, naming that
 * entry's Code value in two languages.
 */
using System.Collections.Generic;

using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NItem;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class PeriodType
    {      
        [Flyweight("Client.ItemPeriodType")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            /// <summary>
            /// Code column of the row, bound by the column name "Code" to this flyweight.
            /// </summary>
            public Code Code;

            public Flyweight()
            {
                this.Code = new Code("Code", this);
            }
            
            public Logic.NTable.NFlyweight.NItem.PeriodType.Flyweight Logic
            {
                // Uses as on the inherited pair, so the result is null when no pair exists or the
                // pair is of another type.
                get { return pair as Logic.NTable.NFlyweight.NItem.PeriodType.Flyweight; }
            }
        }

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, Dictionary<string, string> row)
            {
 
            }

            public void OnAfterLink()
            {
                
            }

            public void OnAfterValidate()
            {
                // The check runs only after validation, once both containers are filled; equal
                // counts skip the whole block.
                if (PeriodType.Static.Instance.Container.ListCount != Logic.NTable.NFlyweight.NItem.PeriodType.Static.Instance.Container.ListCount)
                {
                    Swift.Infra.NSheet.Static.Error.ValidateFail("Logic PeriodType Table List not same count");
                    
                    // Each entry of the Logic Period container is tested for a null pair; the cast
                    // is read only to quote the entry's Code value in the message.
                    foreach (Swift.Infra.NFlyweight.AFlyweight pair in Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container)
                    {
                        var logicFlyweight = pair as Logic.NTable.NFlyweight.NItem.Period.Flyweight;
                        if (pair.pair == null)
                            Swift.Infra.NSheet.Static.Error.LinkFail("Code", "Not Exist Code " + logicFlyweight.Code.Value, "존재하지 않는 Code " + logicFlyweight.Code.Value);                        
                    }
                }                
            }
        }
        public class Static : Swift.Infra.NFlyweight.Facade<PeriodType.Flyweight>
        {
            /// <summary>
            /// Single facade created at type initialization; its constructor reaches the Logic
            /// PeriodType facade, so that one is built first.
            /// </summary>
            static PeriodType.Static instance = new Static();
            public static PeriodType.Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
                // Links this container to the Logic PeriodType container that the count check in
                // OnAfterValidate also reads.
                this.Container.Pair = Logic.NTable.NFlyweight.NItem.PeriodType.Static.Instance.Container;
            }            
        }
    }
}
