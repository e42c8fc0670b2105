/*
 * Follows the same row pattern as Elite for "Client.Expedition". The row has a Code and an Index
 * plus four Text fields for the big and small boss icons, the boss name and the world name. Static
 * pairs its container with the logic Expedition container when it is constructed.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NWorld
{
    public class Expedition
    {
        [Flyweight("Client.Expedition")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text BossBigIcon;
            public Text BossSmallIcon;
            public Text BossName;
            public Text WorldName;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                BossBigIcon = new Text("BossBigIcon", this);
                BossSmallIcon = new Text("BossSmallIcon", this);
                BossName = new Text("BossName", this);
                // None of these Text fields is given a default value here.
                WorldName = new Text("WorldName", this);
            }

            /// <summary>
            /// Returns null through the as-cast when pair is not a logic Expedition flyweight.
            /// </summary>
            public Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight Logic { get { return pair as Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight; } }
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
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
                // Reading the logic Static.Instance here forces that singleton to exist before
                // this facade's container is paired with it.
                Container.Pair = Logic.NTable.NFlyweight.NWorld.Expedition.Static.Instance.Container;
            }
        }
    }
}
