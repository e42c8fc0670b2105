/*
 * Describes name tag layouts from the Client.NameTag sheet: an origin, three width and height
 * pairs, an RGB colour and a resource path, with each row paired to a logic-side NameTag row. As
 * each row loads, Extend registers its resource path with the shared asset container and stores
 * the Asset it returns. It also caches the tallest of the three heights in Height. The Static
 * facade is created lazily and pairs its Container with the logic container in its constructor.
 */
namespace ClientLogic.Table.NFlyweight.NNameTag {
    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;

    /// <summary>
    /// Client.NameTag。
    /// </summary>
    public class NameTag {

        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.NameTag")]
        public class Flyweight : AFlyweight {
            public Index Index;
            public Code Code;
            public Integer OriginX;
            public Integer OriginY;
            public Integer W_Width;
            public Integer W_Height;
            public Integer C_Width;
            public Integer C_Height;
            public Integer E_Width;
            public Integer E_Height;
            public Integer R;
            public Integer G;
            public Integer B;
            public Text ResourcePath;
            /// <summary>
            /// Filled in OnAfterLoad from the asset container; null before then.
            /// </summary>
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;
            /// <summary>
            /// Computed in OnAfterLoad rather than read from the sheet.
            /// </summary>
            public int Height;

            public Flyweight() {
                Index = new Index("Index", this);
                Code = new Code("Code", this);
                OriginX = new Integer("OriginX", this);
                OriginY = new Integer("OriginY", this);
                W_Width = new Integer("W_Width", this);
                W_Height = new Integer("W_Height", this);
                C_Width = new Integer("C_Width", this);
                C_Height = new Integer("C_Height", this);
                E_Width = new Integer("E_Width", this);
                E_Height = new Integer("E_Height", this);
                R = new Integer("R", this);
                G = new Integer("G", this);
                B = new Integer("B", this);
                ResourcePath = new Text("ResourcePath", this);
            }

            /// <summary>
            /// Casts the inherited pair to the logic NameTag flyweight, giving null if pair is not
            /// of that type.
            /// </summary>
            public Logic.NTable.NFlyweight.NAgent.NameTag.Flyweight Logic {
                get {
                    return pair as Logic.NTable.NFlyweight.NAgent.NameTag.Flyweight;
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
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
                NameTag.Flyweight thisNameTagFlyweight = flyweight as NameTag.Flyweight;
                // Inserts by ResourcePath with false as the second argument, and keeps whatever
                // Asset the container returns for this path.
                thisNameTagFlyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(thisNameTagFlyweight.ResourcePath.Value, false);
                // Height is the largest of the three heights, so W 30, C 24 and E 40 give 40.
                thisNameTagFlyweight.Height = UnityEngine.Mathf.Max(thisNameTagFlyweight.W_Height.Value, thisNameTagFlyweight.C_Height.Value, thisNameTagFlyweight.E_Height.Value);
            }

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
                // Reads the logic facade's Instance, so the logic container exists before this one
                // is paired to it.
                Container.Pair = Logic.NTable.NFlyweight.NAgent.NameTag.Static.Instance.Container;
            }
            /// <summary>
            /// Null until Instance is first read, which then creates and keeps the facade.
            /// </summary>
            static Static instance = null;
            public static Static Instance {
                get {
                    if (instance == null) {
                        instance = new Static();
                    }
                    return instance;
                }
            }
        }
    }
}
