/*
 * Defines the Client.PlayTime sheet, whose rows hold an icon name and two colour strings for a
 * play-time entry, each matched to a logic-side PlayTime row. The Static facade is created eagerly
 * and pairs its Container with the logic container in its constructor. Extend adds no load, link
 * or validation work.
 */
namespace ClientLogic.Table.NFlyweight.NMiniDungeon {
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;

    /// <summary>
    /// Client.PlayTime。
    /// </summary>
    public class PlayTime {

        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.PlayTime")]
        public class Flyweight : AFlyweight {
            public Index Index;
            public Text IconName;
			/// <summary>
			/// Kept as raw text; nothing here parses it into a colour, unlike MessageType.
			/// </summary>
			public Text PlayTimeColor;
			public Text PlayTimeColor02;

			public Flyweight() {
                Index = new Index("Index", this);
                IconName = new Text("IconName", this);
				PlayTimeColor = new Text("PlayTimeColor", this);
				PlayTimeColor02 = new Text("PlayTimeColor02", this);
			}

            /// <summary>
            /// Casts the inherited pair to the logic flyweight, giving null if pair is not of that
            /// type.
            /// </summary>
            public Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight Logic {
                get {
                    return pair as Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight;
                }
            }
        }

        /// <summary>
        /// 扩展。
        /// </summary>
        class Extend : IExtend {
            /// <summary>
            /// 构造。
            /// </summary>
            public Extend() { }

            /// <summary>
            /// 载入后。
            /// </summary>
            /// <param name="flyweight">享元</param>
            /// <param name="row">一行配置</param>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }

            /// <summary>
            /// 链接后。
            /// </summary>
            public void OnAfterLink() { }

            /// <summary>
            /// 验证后。
            /// </summary>
            public void OnAfterValidate() { }
        }

        /// <summary>
        /// 单例。
        /// </summary>
        public class Static : Facade<Flyweight> {
            /// <summary>
            /// 构造。
            /// </summary>
            public Static() : base(new Extend()) {
                // Reading the logic facade's Instance here creates it if needed, so both
                // containers exist before they are paired.
                Container.Pair = Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Static.Instance.Container;
            }

            static Static instance = new Static();
            public static Static Instance {
                get {
                    return instance;
                }
            }
        }
    }
}
