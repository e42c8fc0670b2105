/*
 * Defines the client-side SetEffect table, paired with the logic SetEffect table. Each row has an
 * Order and three effect groups: Normal and Stand each hold one optional effect reference, and
 * Random holds a list of them. Every reference resolves its Effect binary row lazily on first read
 * and caches it. Validation requires a non-zero Order on any row that has an effect, and it
 * forbids two rows from sharing the same non-zero Order.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using ClientLogic.Table.NFlyweight.NEffect;

namespace ClientLogic.Table.NFlyweight.NItem {
    public class SetEffect {
        /// <summary>
        /// A group read under the name it is given, holding a single effect reference that may be
        /// left empty.
        /// </summary>
        public class NormalSub : SubFlyweight {
            public IndexRef<Effect.Flyweight> SheetEffect;
            private Effect.BinaryFlyweight effect;

            public NormalSub (string name, AFlyweight flyweight) : base (name, flyweight) {
                SheetEffect = new IndexRef<Effect.Flyweight> ("Effect", this);
                // Marks the reference nullable; the validation hook treats an unset reference as
                // no effect.
                SheetEffect.SetNullable ();
            }
            public Effect.BinaryFlyweight Effect
            {
                get
                {
                    // The lookup runs on the first read, and again on later reads as long as it
                    // keeps returning null; once found, the effect is kept for the life of this
                    // object.
                    if (effect == null)
                    {
                        // Finds the binary effect by the Effect index this reference holds.
                        effect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(SheetEffect.Value);
                    }
                    return effect;
                }
            }
        }
        
        /// <summary>
        /// Same shape and lazy lookup as NormalSub, used for the Stand group.
        /// </summary>
        public class StandSub : SubFlyweight {
            public IndexRef<Effect.Flyweight> SheetEffect;
            private Effect.BinaryFlyweight effect;

            public StandSub (string name, AFlyweight flyweight) : base (name, flyweight) {
                SheetEffect = new IndexRef<Effect.Flyweight> ("Effect", this);
                SheetEffect.SetNullable ();
            }
            public Effect.BinaryFlyweight Effect
            {
                get
                {
                    if (effect == null)
                    {
                        effect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(SheetEffect.Value);
                    }
                    return effect;
                }
            }
        }
        
        public class RandomSub : SubFlyweight {
            /// <summary>
            /// List of effects read from the group's Effect columns; an empty list means the row
            /// has no random effect.
            /// </summary>
            public Elements<EffectElement> EffectElements;
            
            public RandomSub (string name, AFlyweight flyweight) : base (name, flyweight) {
                EffectElements = new Elements<EffectElement> ("Effect", this);                
            }
        }

        /// <summary>
        /// One element of RandomSub's list; unlike the Normal and Stand references, this reference
        /// is not marked nullable.
        /// </summary>
        public class EffectElement : AElement {
            public IndexRef<Effect.Flyweight> SheetEffect;
            private Effect.BinaryFlyweight effect;

            public EffectElement () {
                SheetEffect = new IndexRef<Effect.Flyweight> ("Effect", this);
            }
            /// <summary>
            /// Same lazy lookup and caching as NormalSub.Effect.
            /// </summary>
            public Effect.BinaryFlyweight Effect
            {
                get
                {
                    if (effect == null)
                    {
                        effect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(SheetEffect.Value);
                    }
                    return effect;
                }
            }

        }
        
        [Flyweight ("Client.SetEffect")]
        public class Flyweight : AFlyweight {
            public Code Code;
            public Index Index;
            public Integer Order;
            public NormalSub Normal;
            public StandSub Stand;
            public RandomSub Random;
            
            public Flyweight () {
                Code = new Code ("Code", this);
                Index = new Index ("Index", this);
                Order = new Integer ("Order", this);
                Normal = new NormalSub ("Normal", this);
                Stand = new StandSub ("Stand", this);
                Random = new RandomSub ("Random", this);
                
                // Order defaults to 0, which validation treats as no order.
                Order.SetDefault (0);
            }

            /// <summary>
            /// Hides the base Logic member and returns the paired logic SetEffect row, or null if
            /// there is none.
            /// </summary>
            public new Logic.NTable.NFlyweight.NItem.SetEffect.Flyweight Logic
            {
                get
                {
                    return this.pair as Logic.NTable.NFlyweight.NItem.SetEffect.Flyweight;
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
                // Records each non-zero Order seen so far, and only its keys are used. Example:
                // Orders 3, 0, 3 in that order report the third row as a duplicate; the 0 row is
                // reported only if it has an effect.
                Dictionary<int, int> set = new Dictionary<int, int> ();
                foreach (AFlyweight flyweight in SetEffect.Static.Instance.Container) {
                    SetEffect.Flyweight newFlyweight = flyweight as SetEffect.Flyweight;

                    // Order 0 is allowed only on a row with no Normal effect, no Stand effect and
                    // an empty Random list.
                    if (newFlyweight.Order.Value == 0) {
                        if (newFlyweight.Normal.SheetEffect.Flyweight != null || newFlyweight.Stand.SheetEffect.Flyweight != null || newFlyweight.Random.EffectElements.Count != 0) {
                            Swift.Infra.NSheet.Static.Error.ValidateFail ("SetEffect//Fx가 존재하지만 순서가 입력되지 않았습니다. Code : " + newFlyweight.Code.Value);
                        }
                    } else {
                        // The first row with a given Order is kept, and each later row with that
                        // Order is reported by its Code.
                        bool hasKey = set.ContainsKey (newFlyweight.Order.Value);
                        if (hasKey) {
                            Swift.Infra.NSheet.Static.Error.ValidateFail ("SetEffect//중복된 Order입니다. Code : " + newFlyweight.Code.Value);
                        } else {
                            set.Add (newFlyweight.Order.Value, newFlyweight.Order.Value);
                        }
                    }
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
                // Pairs with the logic SetEffect container, so Logic on each row reads that pair;
                // the logic facade is created first.
                Container.Pair = Logic.NTable.NFlyweight.NItem.SetEffect.Static.Instance.Container;
            }

            private static Static instance = new Static ();            
        }
    }
}
