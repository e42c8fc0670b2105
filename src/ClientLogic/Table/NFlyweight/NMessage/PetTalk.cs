/*
 * Loads pet speech lines from the Client.PetTalk sheet and picks a random line for a given dummy
 * and talk type. At sheet time, OnAfterLoad maps each row's TypeCode text to EType. OnAfterLink
 * then groups every row into SheetDictionary by linked dummy, then type, then a running position.
 * Serializer writes the rows and that grouping to a binary stream, and Deserialize rebuilds them
 * as BinaryFlyweight records in BinaryContainer and index maps in BinaryDictionary, which GetTalk
 * reads at run time. The two halves agree only because Deserialize reads fields in exactly the
 * order Serialize writes them.
 */
namespace ClientLogic.Table.NFlyweight.NMessage {
	using System.Collections.Generic;
	using Swift.Infra.IO;
	using Swift.Infra.NFlyweight;
	using Swift.Infra.NSheet;
	using UnityEngine;
	using EType = PetTalk.Flyweight.EType;

	/// <summary>
	/// Client.PetTalk。
	/// </summary>
	public class PetTalk {

		/// <summary>
		/// 享元。
		/// </summary>
		[Flyweight("Client.PetTalk")]
		public class Flyweight : AFlyweight {
			/// <summary>
			/// Member order fixes the byte that Serializer writes (Talk 0, Love 1, Punch 2). It
			/// must match BinaryFlyweight.EType, because Deserialize casts that byte to it.
			/// </summary>
			public enum EType {
				Talk, // 交谈	
				Love, // 交心
				Punch,// 殴打
			}
			public Index Index;
			public CodeRef<ClientLogic.Table.NFlyweight.NDummy.Dummy.Flyweight> ToolkitDummyCode;
			/// <summary>
			/// Cached result of DummyCode; null until a lookup finds a match.
			/// </summary>
			ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
			public ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight DummyCode {
				get {
					if(dummy == null) {
						// Looks the dummy up by the code held in ToolkitDummyCode; if the search
						// returns null, the next read searches again.
						dummy = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(this.ToolkitDummyCode.Value);
					}
					return dummy;
				}
			}
			public Text Message;
			public Integer ShowTime;
			public Text TypeCode;
			public EType Type;
			public Flyweight() {
				this.Index = new Index("Index", this);
				// Reads the sheet column named DummyCode, not ToolkitDummyCode.
				this.ToolkitDummyCode = new CodeRef<ClientLogic.Table.NFlyweight.NDummy.Dummy.Flyweight>("DummyCode", this);
				this.Message = new Text("Message", this);
				this.ShowTime = new Integer("ShowTime", this);
				this.TypeCode = new Text("TypeCode", this);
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
				Flyweight petTalk = flyweight as Flyweight;
				// Compares against the member names, so TypeCode must be spelled exactly Talk,
				// Love or Punch; any other text leaves Type at its default value, Talk.
				if(petTalk.TypeCode.Value == EType.Talk.ToString()) {
					petTalk.Type = EType.Talk;
				} else if(petTalk.TypeCode.Value == EType.Love.ToString()) {
					petTalk.Type = EType.Love;
				} else if(petTalk.TypeCode.Value == EType.Punch.ToString()) {
					petTalk.Type = EType.Punch;
				} else {
					return;
				}
			}

			/// <summary>
			/// 链接后。
			/// </summary>
			public void OnAfterLink() {
				foreach(AFlyweight flyweight in Static.Instance.Container) {
					Flyweight petTalk = flyweight as Flyweight;
					// Runs after linking, so ToolkitDummyCode.Flyweight is resolved before rows
					// are grouped by dummy.
					Static.Instance.SheetDictionary.Add(petTalk);
				}
			}

			/// <summary>
			/// 验证后。
			/// </summary>
			public void OnAfterValidate() {}
		}

		/// <summary>
		/// 查找字典。
		/// </summary>
		public class Dictionary {
			/// <summary>
			/// Nested by dummy row, then talk type, then position within that type, ending at the
			/// sheet row.
			/// </summary>
			private System.Collections.Generic.Dictionary<ClientLogic.Table.NFlyweight.NDummy.Dummy.Flyweight, System.Collections.Generic.Dictionary<EType, System.Collections.Generic.Dictionary<int, Flyweight>>> dicTalkMap = new System.Collections.Generic.Dictionary<ClientLogic.Table.NFlyweight.NDummy.Dummy.Flyweight, System.Collections.Generic.Dictionary<EType, System.Collections.Generic.Dictionary<int, Flyweight>>>();
			public System.Collections.Generic.Dictionary<ClientLogic.Table.NFlyweight.NDummy.Dummy.Flyweight, System.Collections.Generic.Dictionary<EType, System.Collections.Generic.Dictionary<int, Flyweight>>> Entity {
				get { return dicTalkMap; }
			}
			/// <summary>
			/// Called once per row, in Container order, by OnAfterLink.
			/// </summary>
			public void Add(Flyweight flyweight) {
				// A row with no linked dummy has no dummy to group under.
				if(flyweight.ToolkitDummyCode.Flyweight == null) {
					return;
				}
				// 查找模式字典
				System.Collections.Generic.Dictionary<EType, System.Collections.Generic.Dictionary<int, Flyweight>> typeDictionary = null;
				dicTalkMap.TryGetValue(flyweight.ToolkitDummyCode.Flyweight, out typeDictionary);
				if(typeDictionary == null) {
					typeDictionary = new System.Collections.Generic.Dictionary<EType, System.Collections.Generic.Dictionary<int, Flyweight>>();
					dicTalkMap.Add(flyweight.ToolkitDummyCode.Flyweight, typeDictionary);
				}
				// 查找类型字典
				System.Collections.Generic.Dictionary<int, Flyweight> indexDictionary = null;
				typeDictionary.TryGetValue(flyweight.Type, out indexDictionary);
				if(indexDictionary == null) {
					indexDictionary = new System.Collections.Generic.Dictionary<int, Flyweight>();
					typeDictionary.Add(flyweight.Type, indexDictionary);
				}
				// 插入数据
				int count = indexDictionary.Count;
				indexDictionary.Add(count, flyweight);
			}
		}

		/// <summary>
		/// 二进制享元。
		/// </summary>
		public class BinaryFlyweight {
			/// <summary>
			/// Member order must match Flyweight.EType, because the stored byte is cast straight
			/// into this enum.
			/// </summary>
			public enum EType {
				Talk, // 交谈
				Love, // 交心
				Punch,// 殴打
			}

			public ushort Index;
			/// <summary>
			/// Index of the linked dummy row, or 0 when the sheet row had none.
			/// </summary>
			public ushort dummyIndex;
			ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
			public ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight DummyCode {
				get {
					if(dummy == null) {
						// Looks the dummy up by its stored index and caches it; a null result is
						// searched again on the next read.
						dummy = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(dummyIndex);
					}
					return dummy;
				}
			}
			public string Message;
			public int ShowTime;
			public EType Type;
		}

		/// <summary>
		/// 二进制查找字典。
		/// </summary>
		public class BinaryDictionary {
			/// <summary>
			/// Filled by Serializer.Deserialize and keyed by dummy index, then talk type, then the
			/// position keys written from SheetDictionary.
			/// </summary>
			public System.Collections.Generic.Dictionary<ushort, System.Collections.Generic.Dictionary<BinaryFlyweight.EType, System.Collections.Generic.Dictionary<int, ushort>>> dicTalkMap = new System.Collections.Generic.Dictionary<ushort, System.Collections.Generic.Dictionary<BinaryFlyweight.EType, System.Collections.Generic.Dictionary<int, ushort>>>();

			public BinaryFlyweight GetTalk(ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy, BinaryFlyweight.EType type) {
				// 查找模式字典
				System.Collections.Generic.Dictionary<BinaryFlyweight.EType, System.Collections.Generic.Dictionary<int, ushort>> typeDictionary = null;
				// dummy must not be null, because its Index is read first.
				dicTalkMap.TryGetValue(dummy.Index, out typeDictionary);
				// Returns null when the dummy has no lines, and below, when the requested type
				// under it has none.
				if(typeDictionary == null) {
					return null;
				}
				System.Collections.Generic.Dictionary<int, ushort> indexDictionary = null;
				typeDictionary.TryGetValue(type, out indexDictionary);
				if(indexDictionary == null || indexDictionary.Count <= 0) {
					return null;
				}
				// Unity's integer Random.Range excludes its upper bound, so with 3 lines this
				// yields 0, 1 or 2, each an existing key.
				int index = UnityEngine.Random.Range(0, indexDictionary.Count);
				ushort talkIndex;
				bool isSearchTalkIndex = indexDictionary.TryGetValue(index, out talkIndex);
				if(isSearchTalkIndex == false) {
					return null;
				}
				// Resolves the stored talk index to the deserialized BinaryFlyweight record.
				return ClientLogic.Table.NFlyweight.NMessage.PetTalk.Static.Instance.BinaryContainer.SearchIndex(talkIndex);
			}
		}

		/// <summary>
		/// 序列化。
		/// </summary>
		public class Serializer : ISerializer {
			public Serializer() { }
			public void Serialize(AWriter writer) {
				// The record count is written first so that Deserialize knows how many records
				// follow.
				int pairCount = Static.Instance.Container.ListCount;
				writer.Write(pairCount);
				foreach(AFlyweight flyweight in Static.Instance.Container) {
					Flyweight petTalkFlyweight = flyweight as Flyweight;
					ushort Index = petTalkFlyweight.Index.Value;
					// A row with no linked dummy is written with dummy index 0.
					ushort dummyCodeIndex = petTalkFlyweight.ToolkitDummyCode.Flyweight == null ? (ushort)0 : petTalkFlyweight.ToolkitDummyCode.Flyweight.Index.Value;
					string message = petTalkFlyweight.Message.Value;
					int showTime = petTalkFlyweight.ShowTime.Value;
					// Stored as one byte holding the enum's numeric value.
					byte type = (byte)petTalkFlyweight.Type;
					writer.Write(Index);
					writer.Write(dummyCodeIndex);
					writer.Write(message);
					writer.Write(showTime);
					writer.Write(type);
				}
				// The grouping is written after all records. It starts with a dummy count. Each
				// dummy then gives its index and a type count, and each type gives its byte and an
				// entry count, followed by position and talk index pairs.
				int dictionaryCount = Static.Instance.SheetDictionary.Entity.Count;
				writer.Write(dictionaryCount);
				foreach(var map in Static.Instance.SheetDictionary.Entity) {
					ushort dummyIndex = map.Key.Index.Value;
					writer.Write(dummyIndex);
					int typeDictionaryCount = map.Value.Count;
					writer.Write(typeDictionaryCount);
					foreach(var type in map.Value) {
						byte talkType = (byte)type.Key;
						writer.Write(talkType);
						int indexDictionaryCount = type.Value.Count;
						writer.Write(indexDictionaryCount);
						foreach(var index in type.Value) {
							int realIndex = index.Key;
							ushort talkIndex = index.Value.Index.Value;
							writer.Write(realIndex);
							writer.Write(talkIndex);
						}
					}
				}
			}
			/// <summary>
			/// Must read every value in the same order and width as Serialize writes it; any
			/// mismatch shifts all later reads.
			/// </summary>
			public void Deserialize(AReader reader) {
				int pairCount;
				reader.Read(out pairCount);
				for(int count = 0; count < pairCount; count++) {
					// 获取该记录的值。
					BinaryFlyweight forge = new BinaryFlyweight();
					ushort Index;
					reader.Read(out Index);
					ushort dummyIndex;
					reader.Read(out dummyIndex);
					string message;
					reader.Read(out message);
					int showTime;
					reader.Read(out showTime);
					byte type;
					reader.Read(out type);
					// 设置序列化的值。
					forge.Index = Index;
					forge.dummyIndex = dummyIndex;
					forge.Message = message;
					forge.ShowTime = showTime;
					forge.Type = (BinaryFlyweight.EType)type;
					// 将序列化的值插入到索引字典。
					Static.Instance.BinaryContainer.Insert(Index, forge);
				}
				int mapLength;
				reader.Read(out mapLength);
				for(int count = 0; count < mapLength; count++) {
					ushort dummyIndex;
					reader.Read(out dummyIndex);
					System.Collections.Generic.Dictionary<BinaryFlyweight.EType, System.Collections.Generic.Dictionary<int, ushort>> typeDictionary =
						new System.Collections.Generic.Dictionary<BinaryFlyweight.EType, System.Collections.Generic.Dictionary<int, ushort>>();
					// Dictionary.Add throws on a repeated dummy index.
					Static.Instance.Dictionary.dicTalkMap.Add(dummyIndex, typeDictionary);
					int typeLength;
					reader.Read(out typeLength);
					for(int count1 = 0; count1 < typeLength; count1++) {
						byte talkType;
						reader.Read(out talkType);
						System.Collections.Generic.Dictionary<int, ushort> indexDictionary = new System.Collections.Generic.Dictionary<int, ushort>();
						typeDictionary.Add((BinaryFlyweight.EType)talkType, indexDictionary);
						int indexLength;
						reader.Read(out indexLength);
						for(int count2 = 0; count2 < indexLength; count2++) {
							int realIndex;
							reader.Read(out realIndex);
							ushort talkIndex;
							reader.Read(out talkIndex);
							indexDictionary.Add(realIndex, talkIndex);
						}
					}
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
			/// Created when the class is first used; the constructor builds all three lookup
			/// containers, so none of them is null.
			/// </summary>
			static Static instance = new Static();
			public static Static Instance {
				get {
					return instance;
				}
			}
			/// <summary>
			/// 构造。
			/// </summary>
			public Static() : base(new Extend()) {
				this.SheetDictionary = new Dictionary();
				Dictionary = new BinaryDictionary();
				BinaryContainer = new BinaryContainer<BinaryFlyweight>();

			}
			/// <summary>
			/// Sheet-time grouping filled by OnAfterLink and written out by Serialize.
			/// </summary>
			public Dictionary SheetDictionary { get; private set; }
			/// <summary>
			/// Run-time grouping filled by Deserialize and read by GetTalk.
			/// </summary>
			public BinaryDictionary Dictionary { get; private set; }
			public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
		}
	}
}
