/*
 * Declares the client-side ItemPeriod table and ties it to the Logic Period table. The facade's
 * constructor sets the client container's Pair to the Logic container. Each client Flyweight
 * exposes its partner through Logic. After validation, Extend checks that both containers hold the
 * same number of rows.
 */
using System.Collections.Generic;

using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NItem;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class Period
    {      
        [Flyweight("Client.ItemPeriod")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            /// <summary>
            /// Code column of the row, registered under the column name "Code" with this flyweight
            /// as its owner.
            /// </summary>
            public Code Code;

            public Flyweight()
            {
                this.Code = new Code("Code", this);
            }
            
            /// <summary>
            /// Casts the inherited pair with as, so this is null when no pair is set or the pair is
            /// some other flyweight type.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Period.Flyweight Logic
            {
                get { return pair as Logic.NTable.NFlyweight.NItem.Period.Flyweight; }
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
                // Row counts of the client and Logic Period containers must match; a mismatch is
                // reported through ValidateFail with a fixed message.
                if (Period.Static.Instance.Container.ListCount != Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container.ListCount)
                {
                    Swift.Infra.NSheet.Static.Error.ValidateFail("Logic Period Table List not same count");
                }
            }
        }
        public class Static : Swift.Infra.NFlyweight.Facade<Period.Flyweight>
        {
            /// <summary>
            /// Built by the static initializer; the constructor reads the Logic Period facade's
            /// Instance, so that facade is initialized first.
            /// </summary>
            static Period.Static instance = new Static();
            public static Period.Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
                // Pairs this container with the Logic Period container; OnAfterValidate compares
                // the counts of these same two containers.
                this.Container.Pair = Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container;
            }            
        }
    }
}
