/*
 * Describes the "Client.Elite" row: an Index plus four Text fields for the boss icon, name code,
 * boss name code and drop-item code. Rows are exposed through the Static facade, whose constructor
 * pairs its container with the logic-side Elite container. The Logic property then casts the
 * inherited pair to the matching logic flyweight.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NWorld
{
    public class Elite
    {
        [Flyweight("Client.Elite")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Text BossIcon;
            public Text NameCode;
            public Text BossNameCode;
            public Text DropItemCode;

            public Flyweight()
            {
                Index = new Index("Index", this);
                BossIcon = new Text("BossIcon", this);
                NameCode = new Text("NameCode", this);
                BossNameCode = new Text("BossNameCode", this);
                DropItemCode = new Text("DropItemCode", this);

                // Only the four Text fields get string.Empty as their default, and Index is given
                // none.
                BossIcon.SetDefault(string.Empty);
                NameCode.SetDefault(string.Empty);
                BossNameCode.SetDefault(string.Empty);
                DropItemCode.SetDefault(string.Empty);
            }

            /// <summary>
            /// The as-cast yields null when pair is unset or holds an object of another type.
            /// </summary>
            public Logic.NTable.NFlyweight.NWorld.Elite.Flyweight Logic { get { return pair as Logic.NTable.NFlyweight.NWorld.Elite.Flyweight; } }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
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
            /// <summary>
            /// Built eagerly by the static initializer, so the first use of this type also reads
            /// the logic Elite Static.Instance in the constructor.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
                Container.Pair = Logic.NTable.NFlyweight.NWorld.Elite.Static.Instance.Container;
            }
        }
    }
}
