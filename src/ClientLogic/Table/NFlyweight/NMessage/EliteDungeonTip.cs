/*
 * Describes the Client.EliteDungeonTip sheet, where each row holds one LanguageCode text column,
 * and offers those codes as a list. The Static facade is built eagerly as a static field. It
 * passes an Extend whose hooks do nothing, so loading, linking and validation add no work of their
 * own. LanguageCodeList walks the facade's Container the first time it is read and caches the
 * result, so it should be read only after the sheet has loaded.
 */
namespace ClientLogic.Table.NFlyweight.NMessage {
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;

    /// <summary>
    /// Client.EliteDungeonTip。
    /// </summary>
    public class EliteDungeonTip {
        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.EliteDungeonTip")]
        public class Flyweight : AFlyweight {

            public Text LanguageCode;
            public Flyweight() {
                LanguageCode = new Text("LanguageCode", this);
            }
        }

        /// <summary>
        /// 扩展。
        /// </summary>
        class Extend : IExtend {
            /// <summary>
            /// 构造。
            /// </summary>
            public Extend() {}

            /// <summary>
            /// 载入后。
            /// </summary>
            /// <param name="flyweight">享元</param>
            /// <param name="row">一行配置</param>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {}

            /// <summary>
            /// 链接后。
            /// </summary>
            public void OnAfterLink() {}

            /// <summary>
            /// 验证后。
            /// </summary>
            public void OnAfterValidate() {}
        }

        /// <summary>
        /// 单例。
        /// </summary>
        public class Static : Facade<Flyweight> {

            /// <summary>
            /// Created when the class is first used, so Instance never returns null.
            /// </summary>
            private static EliteDungeonTip.Static instance = new EliteDungeonTip.Static();

            public static EliteDungeonTip.Static Instance {
                get {
                    return instance;
                }
            }

            /// <summary>
            /// Stays null until LanguageCodeList is first read; after that, every read returns this
            /// same list object.
            /// </summary>
            private List<string> languageCodeList;

            /// <summary>
            /// 构造。
            /// </summary>
            public Static() : base(new Extend()) {}

            public List<string> LanguageCodeList {
                get {
                    if(null == this.languageCodeList) {
                        this.languageCodeList = new List<string>();
                        // Codes are added in the Container's enumeration order and duplicates are
                        // kept, so three rows with codes A, B and A give [A, B, A].
                        foreach(AFlyweight languageCode in Instance.Container) {
                            Flyweight dungeonCodeFlyweight = languageCode as Flyweight;
                            this.languageCodeList.Add(dungeonCodeFlyweight.LanguageCode.Value);
                        }
                    }
                    return this.languageCodeList;
                }
            }




        }
    }
}
