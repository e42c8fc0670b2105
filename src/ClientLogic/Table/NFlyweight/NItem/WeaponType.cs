/*
 * Defines the client WeaponType table, where each row holds an index, a code and a language text;
 * it has no load, link or validation work, and its facade is created eagerly.
 */
using System;
using System.Collections.Generic;
using Logic;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NItem {
    public class WeaponType {
        [Flyweight ("Client.WeaponType")]
        public class Flyweight : AFlyweight {
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Text Language;
           
            public Flyweight ()
            {
                Index = new Swift.Infra.NFlyweight.Index ("Index", this);
                Code = new Swift.Infra.NFlyweight.Code ("Code", this);
                Language = new Swift.Infra.NFlyweight.Text ("Language", this);
            }
        }

        /// <summary>
        /// All hooks are empty, so rows are used exactly as the sheet loads them.
        /// </summary>
        class Extend : IExtend {
            public Extend () {
            }

            public void OnAfterLoad (AFlyweight flyweight, Dictionary<string, string> row) {
            }

            public void OnAfterLink () {
            }

            public void OnAfterValidate () {
            }
        }
        
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Built by the static initializer, before Instance is first read.
            /// </summary>
            private static Static instance = new Static ();
            
            
            public static Static Instance
            {
                get
                {
                    return Static.instance;
                }
            }
            
            public Static () : base (new Extend ())
            {
            }
        }
    }
}
