/*
 * Holds the client-side display columns of the Client.BuffBooster sheet, two icon names and a
 * description, and ties each row to its logic-side counterpart. The Static facade pairs its
 * Container with the logic BuffBooster container and installs Serializer. Serialize writes each
 * row's display fields followed by the logic row's own data. Deserialize reads those records back
 * until the stream runs out, storing each in IndexContainer and handing its Logic part to the
 * logic facade's BinaryContainer under the same index.
 */
namespace ClientLogic.Table.NFlyweight.NMiniDungeon {
	using System.Collections.Generic;
	using Swift.Infra.IO;
	using Swift.Infra.NFlyweight;
	using Swift.Infra.NSheet;

    /// <summary>
    /// Client.BuffBooster。
    /// </summary>
    public class BuffBooster {

        /// <summary>
        /// 享元。
        /// </summary>
        [Flyweight("Client.BuffBooster")]
        public class Flyweight : AFlyweight {
            public Index Index;
            public Text BigIconName;
            public Text SmallIconName;
            public Text MainDesc;

            public Flyweight() {
                Index = new Index("Index", this);
                BigIconName = new Text("BigIconName", this);
                SmallIconName = new Text("SmallIconName", this);
                MainDesc = new Text("MainDesc", this);
            }

            /// <summary>
            /// Casts the inherited pair to the logic flyweight, giving null if pair is not of that
            /// type.
            /// </summary>
            public Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.Flyweight Logic {
                get {
                    return pair as Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.Flyweight;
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
        /// 二进制享元。
        /// </summary>
        public class BinaryFlyweight {

            public ushort Index;

            public string BigIconName;

            public string SmallIconName;

            public string MainDesc;
            
            /// <summary>
            /// Every binary record owns its own logic record, created together with it.
            /// </summary>
            public Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight();
            public BinaryFlyweight() {
                // Points the logic record's pair back at this client record.
                this.Logic.pair = this;
            }
        }

        /// <summary>
        /// 序列化。
        /// </summary>
        public class Serializer : ISerializer {
            public Serializer() { }
            /// <summary>
            /// No record count is written; Deserialize finds the end when a read fails, so nothing
            /// else may follow these records in the stream.
            /// </summary>
            public void Serialize(AWriter writer) {
                foreach(AFlyweight flyweight in Static.Instance.Container) {
					Flyweight buffBooster = flyweight as Flyweight;
					ushort Index = buffBooster.Index.Value;
					string BigIconName = buffBooster.BigIconName.Value;
					string SmallIconName = buffBooster.SmallIconName.Value;
					string MainDesc = buffBooster.MainDesc.Value;

					writer.Write(Index);
					writer.Write(BigIconName);
					writer.Write(SmallIconName);
					writer.Write(MainDesc);
					
					// The logic fields are written straight after this row's four client fields,
					// and Deserialize reads them at that same place.
					Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight.Serialize(buffBooster.Logic, writer);
				}
			}
            public void Deserialize(AReader reader) {
				while(true) {
					ushort Index;
					// The loop stops when reading the next index returns false, which marks the
					// end of the records.
					bool isEnd = reader.Read(out Index);
					if(isEnd == false) {
						break;
					}
					string BigIconName;
					reader.Read(out BigIconName);
					string SmallIconName;
					reader.Read(out SmallIconName);
					string MainDesc;
					reader.Read(out MainDesc);
					BinaryFlyweight forge = new BinaryFlyweight();
					forge.Index = Index;
					forge.BigIconName = BigIconName;
					forge.SmallIconName = SmallIconName;
					forge.MainDesc = MainDesc;
					Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight.Deserialize(forge.Logic, reader);
					// Dictionary.Add throws if two records share an Index.
					Static.Instance.IndexContainer.Add(Index, forge);
					
					// The logic container gets the same Index, so one key finds the record on both
					// sides.
					Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.BinaryContainer.Insert(Index, forge.Logic);
}
            }
            public void Link() {
                // 链接。
            }
            public void Validate() {
                // 验证。
            }
        }

        /// <summary>
        /// 单例。
        /// </summary>
        public class Static : Facade<Flyweight> {
            /// <summary>
            /// 构造。
            /// </summary>
            public Static() : base(new Extend()) {
                // Links this Container to the logic facade's container; reading that Instance here
                // creates the logic facade before this constructor finishes.
                Container.Pair = Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.Container;
                IndexContainer = new Dictionary<ushort, BinaryFlyweight>();
                // Installs Serializer on the facade so that its Serialize and Deserialize handle
                // this table's binary form.
                SetSerializer(new Serializer());
            }

            /// <summary>
            /// Built eagerly, so the container pairing in the constructor happens on first use of
            /// the class.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance {
                get {
                    return instance;
                }
            }
            public Dictionary<ushort, BinaryFlyweight> IndexContainer { get; private set; }
        }
    }
}
