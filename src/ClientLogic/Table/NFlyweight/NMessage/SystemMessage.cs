/*
 * Defines the Client.Message sheet, whose rows pair a message code with a linked MessageType row
 * that supplies its colour, size and icon. Extend does nothing at any stage, so rows are stored as
 * loaded. The Static facade is created lazily on the first read of Instance.
 */
namespace ClientLogic.Table.NFlyweight.NMessage {
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;

    /// <summary>
    /// Client.Message。
    /// </summary>
    public class SystemMessage {

        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.Message")]
        public class Flyweight : AFlyweight {
            public Code Code;
            /// <summary>
            /// Resolved by code against the MessageType sheet, whose rows carry the colour built in
            /// MessageType's OnAfterLoad.
            /// </summary>
            public CodeRef<MessageType.Flyweight> MessageType;
            public Flyweight() {
                Code = new Code("Code", this);
                MessageType = new CodeRef<MessageType.Flyweight>("MessageType", this);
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
            /// 构造。
            /// </summary>
            public Static() : base(new Extend()) {}
            /// <summary>
            /// Stays null until Instance is first read, which then creates and keeps the facade.
            /// </summary>
            static Static instance = null;
            public static Static Instance {
                get {
                    if(null == instance) { instance = new Static(); }
                    return instance;
                }
            }
        }


    }
}
