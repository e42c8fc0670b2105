/*
 * Defines the Client.MessageType sheet, whose rows give a message style: a code, an RGB colour, a
 * font size and an optional prefix icon. TColor reads the colour as three integer sub-columns.
 * Right after each row loads, Extend.OnAfterLoad turns them into a Unity Color on that row.
 * FailType and SystemMessage rows point at these rows by code.
 */
namespace ClientLogic.Table.NFlyweight.NMessage {
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;
    using UnityEngine;

    /// <summary>
    /// Client.MessageType。
    /// </summary>
    public class MessageType {

        /// <summary>
        /// Groups the Red, Green and Blue columns under one named sub-field; Value keeps its
        /// default until OnAfterLoad fills it.
        /// </summary>
        public class TColor : SubFlyweight {
            public Color Value;
            internal Integer Red;
            internal Integer Green;
            internal Integer Blue;

            public TColor(string name,AFlyweight flyweight) : base(name, flyweight) {
                Red = new Integer("Red",this);
                Green = new Integer("Green", this);
                Blue = new Integer("Blue", this);
                // Missing channels read as 0, so a row with no colour columns ends up black.
                Red.SetDefault(0);
                Green.SetDefault(0);
                Blue.SetDefault(0);
            }
        }


        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.MessageType")]
        public class Flyweight : AFlyweight {
            public Code Code;
            public TColor Color;
            public Integer Size;
            public Text PrefixIcon; //头像
            public Flyweight() {
                Code = new Code("Code", this);
                Color = new TColor("Color", this);
                Size = new Integer("Size", this);
                PrefixIcon = new Text("PrefixIcon", this);
                Size.SetDefault(20);
                PrefixIcon.SetDefault(string.Empty);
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
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
                Flyweight messageType = flyweight as Flyweight;
                ClientLogic.Table.NFlyweight.NMessage.MessageType.TColor tColor = messageType.Color;
                // Each channel is cast to byte, so in the default unchecked context a value
                // outside 0 to 255 keeps only its low eight bits (300 becomes 44). Alpha is fixed
                // at 255. Color32 converts to Color by dividing by 255, so 255, 128, 0 gives about
                // (1, 0.502, 0, 1).
                tColor.Value = new Color32((byte)tColor.Red.Value,(byte)tColor.Green.Value,(byte)tColor.Blue.Value,255);
            }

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
            /// Created lazily on the first read of Instance.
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
