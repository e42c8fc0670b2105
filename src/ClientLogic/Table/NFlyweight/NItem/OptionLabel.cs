/*
 * Defines the client-side option label table, where each row carries a code, display texts and a
 * reference to a number-format strategy chosen by name. The Static facade owns a register of the
 * allowed strategy names and is created on first use. Every Flyweight constructor reaches the
 * facade through OptionLabel.Static.Instance, so the register exists and is filled before
 * UINumberFormat is bound to it.
 */
using System;
using System.Collections.Generic;
using Logic;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using ClientLogic.Table.NSubFlyweight;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class OptionLabel
    {
        [Flyweight ("Client.OptionLabel")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Text Label;
            public Swift.Infra.NFlyweight.Text ItemInfoMainOption;
            public Swift.Infra.NFlyweight.Text ItemInfoMainOptionIcon;
            public Swift.Infra.NFlyweight.StrategyRef UINumberFormat;
            public Resource Resource;

            public Flyweight ()
            {
                Code = new Swift.Infra.NFlyweight.Code ("Code", this);
                Label = new Swift.Infra.NFlyweight.Text ("Label", this);
                ItemInfoMainOption = new Swift.Infra.NFlyweight.Text ("ItemInfoMainOption", this);
                ItemInfoMainOptionIcon = new Swift.Infra.NFlyweight.Text ("ItemInfoMainOptionIcon", this);
                // The strategy reference is bound to the facade's TypeRegister, so only the names
                // registered in the Static constructor are known to it; building the first
                // Flyweight creates the facade if it does not exist yet.
                UINumberFormat = new Swift.Infra.NFlyweight.StrategyRef ("UINumberFormat", this, OptionLabel.Static.Instance.TypeRegister);
                                
                // The three text columns get string.Empty as their default; Code and
                // UINumberFormat are given no default here.
                Label.SetDefault (string.Empty);
                ItemInfoMainOption.SetDefault (string.Empty);
                ItemInfoMainOptionIcon.SetDefault (string.Empty);
            }
        }

        /// <summary>
        /// All three hooks are empty, so rows of this table get no extra work after load, link or
        /// validation.
        /// </summary>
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
            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Holds the strategy names UINumberFormat can refer to; it is filled once, in the
            /// constructor below.
            /// </summary>
            public Register TypeRegister = new Register ();

            /// <summary>
            /// Creates the facade on first access rather than in a static initializer, and returns
            /// that same object on every later read.
            /// </summary>
            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static ();
                    }
                    return Static.instance;
                }
            }

            public Static () : base (new Extend ())
            {
                // These three registered names are the full set of number formats the reference
                // can resolve.
                TypeRegister.Regist ("Integer");
                TypeRegister.Regist ("Percent");
                TypeRegister.Regist ("StrangePercent");
            }

            private static Static instance = null;            
        }
    }
}
