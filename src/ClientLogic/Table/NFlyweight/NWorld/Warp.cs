using Swift.Infra.NFlyweight;
using System;
using System.Collections.Generic;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NWorld
{
    /// <summary>
    /// Client part of the warps: the gate's resource, its look and the destination label.
    /// </summary>
    public class Warp
    {
        /// <summary>
        /// The gate's look; the name is also the animation the gate plays.
        /// </summary>
        public enum EType
        {
            Portal,
            Portal_Red,
            Nature,
        }

        [Flyweight("Client.Warp")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text TypeName;
            /// <summary>
            /// Parsed from the Type column after the row is loaded.
            /// </summary>
            public EType Type;
            public Text ResourcePath;
            /// <summary>
            /// Language code of the destination label.
            /// </summary>
            public Text ToPlaceName;
            /// <summary>
            /// Star force needed to pass; 0 for an ordinary warp.
            /// </summary>
            public Integer StarForceCount;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                TypeName = new Text("Type", this);
                ResourcePath = new Text("ResourcePath", this);
                ToPlaceName = new Text("ToPlaceName", this);
                StarForceCount = new Integer("StarForceCount", this);

                TypeName.SetDefault(EType.Portal.ToString());
                StarForceCount.SetDefault(0);
            }

            public Logic.NTable.NFlyweight.NWorld.Warp.Flyweight Logic
            {
                get { return pair as Logic.NTable.NFlyweight.NWorld.Warp.Flyweight; }
            }
        }

        class Extend : IExtend
        {
            /// <summary>
            /// A Type that names no gate look throws and fails the row.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var warp = flyweight as Flyweight;
                warp.Type = (EType)Enum.Parse(typeof(EType), warp.TypeName.Value);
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

            public Static() : base(new Extend())
            {
                Container.Pair = Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance.Container;
            }
        }
    }
}
