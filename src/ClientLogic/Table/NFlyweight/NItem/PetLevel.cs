/*
 * Defines the client-side PetLevel table of codes, paired with the logic PetLevel table so each
 * row can reach its logic row through Logic. After validation, the hook only checks that both
 * tables hold the same number of rows.
 */
using System.Collections.Generic;
using Logic;
using PetLevelLogic = Logic.NTable.NFlyweight.NItem.PetLevel;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NItem {
    public class PetLevel {
        [Flyweight ("Client.PetLevel")]
        public class Flyweight : AFlyweight {
            public Code Code;
            
            public Flyweight () {
                Code = new Code ("Code", this);
            }         

            /// <summary>
            /// Hides the base Logic member; it returns null if the pair is missing or of another
            /// type.
            /// </summary>
            public new PetLevelLogic.Flyweight Logic {
                get {
                    return this.pair as PetLevelLogic.Flyweight;
                }
            }
        }
        
        class Extend : IExtend {
            public Extend () {
            }

            public void OnAfterLoad (AFlyweight flyweight, Dictionary<string, string> row) {
            }

            public void OnAfterLink () {
            }

            public void OnAfterValidate () {
                // A count mismatch is reported as a validation failure; rows are not compared one
                // by one.
                if (PetLevel.Static.Instance.Container.ListCount != PetLevelLogic.Static.Instance.Container.ListCount) {
                    Swift.Infra.NSheet.Static.Error.ValidateFail ("Logic PetLevel Table List not same count");
                }
            }
        }
        
        public class Static : Facade<Flyweight> {
            public static Static Instance {
                get {
                    return Static.instance;
                }
            }

            public Static () : base (new Extend ()) {
                // Pairing the containers supplies the pair Logic reads, and it forces the logic
                // PetLevel facade to exist first.
                Container.Pair = PetLevelLogic.Static.Instance.Container;
            }

            /// <summary>
            /// Created by the static initializer; Instance returns this one object.
            /// </summary>
            private static Static instance = new Static ();            
        }
    }
}
