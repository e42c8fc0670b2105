/*
 * Defines the client-side Parts table and ties it to the logic Parts table. The facade pairs its
 * container with the logic container, and each row exposes its paired logic row through Logic. The
 * validation hook checks that both tables hold the same number of rows. When the counts differ, it
 * reports the mismatch and then names every logic row left without a client pair. Rows also carry
 * a list of main option codes and a list of code references to other Parts rows.
 */
using System.Collections.Generic;
using Logic;
using Swift.Infra.NSheet;
using LogicParts = Logic.NTable.NFlyweight.NItem.Parts;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class Parts
    {
        //Sub
        public class MainOption : AElement
        {
            /// <summary>
            /// One element of the MainOption list, holding a single code text.
            /// </summary>
            public Swift.Infra.NFlyweight.Text Code;

            public MainOption ()
            {
                Code = new Swift.Infra.NFlyweight.Text ("Code", this);
            }
        }
        
        public class BelowParts : AElement
        {
            /// <summary>
            /// Refers to another Parts row by code, read from this element's Code column.
            /// </summary>
            public Swift.Infra.NFlyweight.CodeRef<Parts.Flyweight> CodeRef;
            
            public BelowParts ()
            {
                CodeRef = new Swift.Infra.NFlyweight.CodeRef<Parts.Flyweight> ("Code", this);
            }
        }
                
        [Flyweight ("Client.Parts")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Elements<MainOption> MainOptions;
            public Swift.Infra.NFlyweight.Elements<BelowParts> BelowPartsElements;
            public Swift.Infra.NFlyweight.Text Language;
            
            public Flyweight ()
            {
                Code = new Swift.Infra.NFlyweight.Code ("Code", this);
                MainOptions = new Elements<MainOption> ("MainOption", this);
                BelowPartsElements = new Elements<BelowParts> ("BelowParts", this);
                Language = new Swift.Infra.NFlyweight.Text ("Language", this);
            }

            /// <summary>
            /// Hides the base Logic member and returns the paired logic row, or null when the pair
            /// is missing or is not a logic Parts row.
            /// </summary>
            public new LogicParts.Flyweight Logic
            {
                get
                {
                    return this.pair as LogicParts.Flyweight;
                }
            }
        }
        
        class Extend : IExtend
        {
            public Extend ()
            {
            }

            public void OnAfterLoad (Swift.Infra.NFlyweight.AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink ()
            {
            }

            public void OnAfterValidate ()
            {
                // The per-row scan below runs only when the two row counts differ.
                if (Parts.Static.Instance.Container.ListCount != LogicParts.Static.Instance.Container.ListCount)
                {
                    Swift.Infra.NSheet.Static.Error.ValidateFail ("Logic Parts Table List not same count");
                    // Walks the logic table, not the client one; a logic row whose pair is still
                    // null had no matching client row and is reported by its code, once in each of
                    // the two message texts LinkFail takes.
                    foreach (AFlyweight flyweight in LogicParts.Static.Instance.Container)
                    {
                        LogicParts.Flyweight logicFlyweight = flyweight as LogicParts.Flyweight;
                        if (flyweight.pair == null)
                        {
                            Swift.Infra.NSheet.Static.Error.LinkFail ("Code", "Not Exist Code " + logicFlyweight.Code.Value, "존재하지 않는 Code " + logicFlyweight.Code.Value);
                        }
                    }
                }
            }
        }
        
        public class Static : Facade<Flyweight>
        {
            public static Static Instance
            {
                get
                {
                    return Static.instance;
                }
            }

            public Static () : base (new Extend ())
            {
                // Pairing the containers here is what gives each client row the pair that Logic
                // reads; reading the logic facade also makes sure it is created before this one
                // finishes.
                Container.Pair = LogicParts.Static.Instance.Container;
            }

            /// <summary>
            /// Created eagerly by the static initializer, so the logic Parts facade is reached as
            /// soon as this type is first used.
            /// </summary>
            private static Static instance = new Static ();
        }
        
    }
}
