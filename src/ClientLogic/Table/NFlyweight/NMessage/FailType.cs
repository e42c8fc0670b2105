/*
 * Maps error code strings from the Client.FailType sheet to the row that says how a failure is
 * shown: an output strategy, an optional popup icon and a linked message type. The Static facade
 * is created lazily and registers five output strategy names in its constructor. Each row's
 * OutputType is built against that register. After validation, Extend fills the facade's
 * serverContainer keyed by ErrorCode, and ServerContainer exposes it for lookups.
 */
namespace ClientLogic.Table.NFlyweight.NMessage {
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;

    /// <summary>
    /// Client.FailType。
    /// </summary>
    public class FailType {

        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.FailType")]
        public class Flyweight : AFlyweight {
            /// <summary>GameMode.Core.ErrorCode.Code。</summary>
            public Text ErrorCode;
            /// <summary>如果没有配置案子，就使用Default这个输出。</summary>
            public StrategyRef OutputType;
            /// <summary>头像</summary>
            public Text PopupIcon;
            /// <summary>
            /// Refers by code to a row of the Client.MessageType sheet.
            /// </summary>
            public CodeRef<MessageType.Flyweight> MessageType;
            public Flyweight() {
                ErrorCode = new Text("ErrorCode", this);
                // Reads the register through FailType.Static.Instance, so building a row creates
                // the facade if it does not exist yet, and the strategy names come from that
                // facade's constructor.
                OutputType = new StrategyRef("OutputType", this, FailType.Static.Instance.OutputTypeRegister);
                PopupIcon = new Text("PopupIcon", this);
                MessageType = new CodeRef<MessageType.Flyweight>("MessageType", this);
                // A row that leaves PopupIcon blank reads back as an empty string.
                PopupIcon.SetDefault(string.Empty);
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
            public void OnAfterValidate() {
                foreach(AFlyweight flyweight in Static.Instance.Container) {
                    Flyweight fingerPrint = flyweight as Flyweight;
                    // A row with an empty error code is skipped; later rows are still indexed.
                    if(string.IsNullOrEmpty(fingerPrint.ErrorCode.Value)) {
                        continue;
                    }
                    // Dictionary.Add throws if two rows share an error code, so each non-empty
                    // code must appear only once in the sheet.
                    Static.Instance.serverContainer.Add(fingerPrint.ErrorCode.Value, fingerPrint);
                }
            }
        }

        /// <summary>
        /// 单例。
        /// </summary>
        public class Static : Facade<Flyweight> {
            /// <summary>
            /// Filled only by Extend.OnAfterValidate, so it stays empty until validation has run.
            /// </summary>
            internal Dictionary<string, Flyweight> serverContainer;

            /// <summary>输出的案子</summary>
            public Register OutputTypeRegister = new Register();

            /// <summary>
            /// 构造。
            /// </summary>
            public Static() : base(new Extend()) {
                serverContainer = new Dictionary<string, Flyweight>();
                OutputTypeRegister.Regist("None");
                OutputTypeRegister.Regist("Default");
                OutputTypeRegister.Regist("Chat");
                OutputTypeRegister.Regist("System");
                OutputTypeRegister.Regist("Popup");
            }
            /// <summary>
            /// Created on the first read of Instance, not when the type loads.
            /// </summary>
            static Static instance = null;
            public static Static Instance {
                get {
                    if(null == instance) { instance = new Static(); }
                    return instance;
                }
            }

            public Dictionary<string, Flyweight> ServerContainer {
                get { return serverContainer; }
            }
        }
    }
}
