/*
 * Defines the client-side PetEquipLevel table, which holds only a code per row and is paired with
 * the logic PetEquipLevel table through the facade's container. Each row reaches its logic
 * counterpart through Logic, and validation fails when the two tables differ in row count.
 */
using System.Collections.Generic;
using Logic;
using PetEquipLevelLogic = Logic.NTable.NFlyweight.NItem.PetEquipLevel;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NItem {
    public class PetEquipLevel {
        [Flyweight ("Client.PetEquipLevel")]
        public class Flyweight : AFlyweight {
            public Code Code;
            
            public Flyweight () {
                Code = new Code ("Code", this);
            }

            /// <summary>
            /// Hides the base Logic member; it is null when the pair is absent or belongs to
            /// another type.
            /// </summary>
            public new PetEquipLevelLogic.Flyweight Logic {
                get {
                    return this.pair as PetEquipLevelLogic.Flyweight;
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
                // Only the two row counts are compared; no per-row check is made here.
                if (PetEquipLevel.Static.Instance.Container.ListCount != PetEquipLevelLogic.Static.Instance.Container.ListCount) {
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
                // Reads the logic facade's container, so that facade is created before this one
                // finishes; Logic on each row depends on this pairing.
                Container.Pair = PetEquipLevelLogic.Static.Instance.Container;
            }

            /// <summary>
            /// Created eagerly by the static initializer.
            /// </summary>
            private static Static instance = new Static ();
        }
    }
}
