/*
 * Defines the client dummy table, whose records combine optional Monster, NPC, Pet, Servant,
 * Stuff, MagicDebris and regen sections with text, a path and a quest UI scale. On the editable
 * side, OnAfterLoad registers the asset at Path plus an SD variant, and OnAfterLink pairs each
 * record with the Logic record of the same code. Serializer writes every record into a FileTable
 * rather than into the supplied writer, and nothing is deserialized up front. Instead,
 * CodeIndexContainer reads a record from the file table the first time it is asked for by index or
 * code, builds its BinaryFlyweight and caches it under both keys.
 */
using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NMessage;
using NBase.NObject.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NDummy
{
	public class Dummy
	{
		/// <summary>
		/// Chitchat entries attached to one dummy; TotalFrequency is the sum of their Frequency
		/// values, filled in while a binary record is read.
		/// </summary>
		public class ChitchatData
		{
			public List<Chitchat.Flyweight> FlyweightList;
			public Int32 TotalFrequency;
			
			public ChitchatData()
			{
				FlyweightList = new List<Chitchat.Flyweight>();
				TotalFrequency = 0;
			}
			
		}
		
		/// <summary>
		/// Regen timing for a dummy; VisibleTime defaults to 0, and Fx, an effect looked up by
		/// index, may be left empty.
		/// </summary>
		public class RegenSub : Swift.Infra.NFlyweight.SubFlyweight
		{
			public Swift.Infra.NFlyweight.Integer TotalTime;
			public Swift.Infra.NFlyweight.Integer VisibleTime;
			public Swift.Infra.NFlyweight.IndexRef<ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight> Fx;
			public RegenSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
				this.TotalTime = new Swift.Infra.NFlyweight.Integer("TotalTime", this);
				this.VisibleTime = new Swift.Infra.NFlyweight.Integer("VisibleTime", this);
				this.Fx = new Swift.Infra.NFlyweight.IndexRef<ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("Fx", this);
				this.VisibleTime.SetDefault(0);
				this.Fx.SetNullable();
			}
		}
		
		[Swift.Infra.NFlyweight.Flyweight("Client.Dummy")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.Text Language;
			public Swift.Infra.NFlyweight.Text SubNameLanguage;
			public Monster.Flyweight Monster;
			public NPC.Flyweight NPC;
			public Pet.Flyweight Pet;
			public Servant.Flyweight Servant;
			public Dummy.ChitchatData ChitchatData;
			public ClientLogic.NXml.DummyAnimation.DummyData AnimationData;
			public Dummy.RegenSub Regen;
			public Stuff.Flyweight Stuff;
			public MagicDebris.Flyweight MagicDebris;
			public Swift.Infra.NFlyweight.Text Path;
			public Asset AssetFlyweight;
			public Asset AssetFlyweightSD;
			public Swift.Infra.NFlyweight.Integer QuestUIScalePercent;
			/// <summary>
			/// Unlike the other members, this is not built in the constructor; it stays null until
			/// OnAfterLink finds a Logic record with the same code.
			/// </summary>
			public Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight Logic;
		
			public Flyweight() : base()
			{
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.Monster = new Monster.Flyweight("Monster", this);
				this.NPC = new NPC.Flyweight("NPC", this);
				this.Pet = new Pet.Flyweight("Pet", this);
				this.Servant = new Servant.Flyweight("Servant", this);
				this.Path = new Swift.Infra.NFlyweight.Text("Path", this);
				this.Language = new Swift.Infra.NFlyweight.Text("Language", this);
				this.SubNameLanguage = new Swift.Infra.NFlyweight.Text("SubNameLanguage", this);
				this.Regen = new Dummy.RegenSub("Regen", this);
				this.ChitchatData = new Dummy.ChitchatData();
				this.Stuff = new Stuff.Flyweight("Stuff", this);
				this.MagicDebris = new MagicDebris.Flyweight("MagicDebris", this);
				this.QuestUIScalePercent = new Swift.Infra.NFlyweight.Integer("QuestUIScalePercent", this);
				this.Monster.SetNullable();
				this.NPC.SetNullable();
				this.Pet.SetNullable();
				this.Servant.SetNullable();
				this.Path.SetDefault(@"");
				this.Language.SetDefault(@"");
				this.SubNameLanguage.SetDefault(@"");
				this.Regen.SetNullable();
				this.Stuff.SetNullable();
				this.MagicDebris.SetNullable();
				// A row without QuestUIScalePercent gets 150.
				this.QuestUIScalePercent.SetDefault(150);
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend() : base()
			{
			}
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<System.String, System.String> row)
			{
				Dummy.Flyweight cFlyweight = flyweight as Flyweight;
				// The asset is inserted for every row, including one whose Path is the empty
				// default.
				cFlyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(cFlyweight.Path.Value, false);
				var path = cFlyweight.Path.Value.Split("\\/".ToCharArray());
				// A path with no separator has no folder to put "_SD" on, so it gets no SD
				// asset.
				if (!string.IsNullOrEmpty(cFlyweight.Path.Value) && path.Length > 1)
				{
					var filename = path[path.Length - 1];
					// Example: for Path "Char/Npc/a.prefab" the filename is "a.prefab" and the
					// prefix is "Char/Npc" with the trailing separator dropped, so the SD asset
					// becomes "Char/Npc_SD/a.prefab".
					var path_sd = cFlyweight.Path.Value.Substring(0, cFlyweight.Path.Value.Length - filename.Length - 1) + "_SD/";
					cFlyweight.AssetFlyweightSD = cFlyweight.Path.Value == string.Empty ? null : NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path_sd + filename, false);
				}

			}
			public void OnAfterValidate()
			{
			}
			public void OnAfterLink()
			{
				// Every editable record must find a Logic record with the same code; a missing
				// code is reported through LinkFail with English and Korean text, and that record
				// keeps a null Logic.
				foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Dummy.Static.Instance.Container)
				{
					Dummy.Flyweight dummyFlyweight = flyweight as Dummy.Flyweight;
					Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight logicFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.Container.SearchCode(dummyFlyweight.Code.Value);
					if (logicFlyweight == null)
					{
						Swift.Infra.NSheet.Static.Error.LinkFail("Code", "Not Exist Code " + dummyFlyweight.Code.Value, "존재하지 않는 Code " + dummyFlyweight.Code.Value);
					}
					else
					{
						// The pairing is set in both directions so each side can reach the other.
						dummyFlyweight.Logic = logicFlyweight;
						logicFlyweight.pair = dummyFlyweight;
					}
				}
			}
		}
		/// <summary>
		/// Binary form of RegenSub; Null records that the section was absent, in which case the
		/// other fields keep their defaults.
		/// </summary>
		public class BinaryRegenSub
		{
			public Boolean Null;
			public System.Int32 TotalTime;
			public System.Int32 VisibleTime;
			public System.UInt16 FxIndex;
			private ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight fx;
		
			public BinaryRegenSub()
			{
			}
			/// <summary>
			/// Resolves the effect from FxIndex on first use and caches it; a null result is not
			/// cached, so the search repeats on later reads.
			/// </summary>
			public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight Fx
			{
				get
				{
					if (this.fx == null)
					{
						this.fx = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(this.FxIndex);
					}
					return this.fx;
				}
			}
		
			public static void Serialize(Dummy.RegenSub flyweight, Swift.Infra.IO.AWriter writer)
			{
				// The Null flag always comes first; when it is true nothing else of the section is
				// written, and Deserialize stops right after reading it.
				var nul = flyweight.Null;
				writer.Write(nul);
				if (nul)
				return;
				var TotalTime = flyweight.TotalTime.Value;
				var VisibleTime = flyweight.VisibleTime.Value;
				var Fx = flyweight.Fx.Value;
				writer.Write(TotalTime);
				writer.Write(VisibleTime);
				writer.Write(Fx);
			}
			public static void Deserialize(Dummy.BinaryRegenSub flyweight, Swift.Infra.IO.AReader reader)
			{
				Boolean nul;
				reader.Read(out nul);
				flyweight.Null = nul;
				if (flyweight.Null)
				return;
				Int32 TotalTime;
				reader.Read(out TotalTime);
				Int32 VisibleTime;
				reader.Read(out VisibleTime);
				UInt16 Fx;
				reader.Read(out Fx);
				flyweight.TotalTime = TotalTime;
				flyweight.VisibleTime = VisibleTime;
				flyweight.FxIndex = Fx;
			}
		}
		
		/// <summary>
		/// Runtime form of one dummy record, built by CodeIndexContainer; the section objects are
		/// created up front because their Deserialize methods fill an existing instance.
		/// </summary>
		public class BinaryFlyweight
		{
			public String Code;
			public System.UInt16 Index;
			public String Language;
			public String SubNameLanguage;
			public Dummy.BinaryRegenSub Regen = new Dummy.BinaryRegenSub();
			public Monster.BinaryFlyweight Monster = new Monster.BinaryFlyweight();
			public NPC.BinaryFlyweight NPC = new NPC.BinaryFlyweight();
			public Pet.BinaryFlyweight Pet = new Pet.BinaryFlyweight();
			public Servant.BinaryFlyweight Servant = new Servant.BinaryFlyweight();

			public Stuff.BinaryFlyweight Stuff = new Stuff.BinaryFlyweight();
			public MagicDebris.BinaryFlyweight MagicDebris = new MagicDebris.BinaryFlyweight();
			public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight();
			public Asset AssetFlyweight;
			public Asset AssetFlyweightSD;
			public Dummy.ChitchatData ChitchatData = new Dummy.ChitchatData();
			public Int32 QuestUIScalePercent;
		
			private ClientLogic.NXml.DummyAnimation.DummyData animationData;
			
			public BinaryFlyweight()
			{
				this.Logic.pair = this;
			}
			/// <summary>
			/// Looked up by Code in the loaded dummy animation data on first access; a miss leaves
			/// it null, and the lookup is repeated next time.
			/// </summary>
			public ClientLogic.NXml.DummyAnimation.DummyData AnimationData
			{
				get
				{
					if (this.animationData == null)
					{
						ClientLogic.NXml.XmlData.DummyAnimation.tree.TryGetValue(this.Code, out animationData);
					}
					return this.animationData;
				}
			}
		}
		
		public class Serializer : Swift.Infra.NSheet.ISerializer
		{
			public Serializer() : base()
			{
			}
			/// <summary>
			/// The writer argument is not used; every record goes into the FileTable of the binary
			/// container instead.
			/// </summary>
			public void Serialize(Swift.Infra.IO.AWriter writerOld)
			{
				Swift.Infra.NFlyweight.FileTable FileTable = Dummy.Static.Instance.BinaryContainer.FileTable;
				foreach (Swift.Infra.NFlyweight.AFlyweight pair in Dummy.Static.Instance.Container)
				{
					Dummy.Flyweight flyweight = pair as Dummy.Flyweight;
					var Code = flyweight.Code.Value;
					var Index = flyweight.Index.Value;
					var Language = flyweight.Language.Value;
					var SubNameLanguage = flyweight.SubNameLanguage.Value;
					var Path = flyweight.Path.Value;
					var QuestUIScalePercent = flyweight.QuestUIScalePercent.Value;
					// AddWrite receives the record's index and code before any field is written;
					// CodeIndexContainer later asks the file table for a reader by either key.
					FileTable.AddWrite(Index, Code);
					// Field order must match CodeIndexContainer.Deserialize: the six scalar
					// fields, then Regen, Monster, NPC, Pet, Servant, Stuff, MagicDebris and the
					// Logic data.
					FileTable.Write(Code);               // string
					FileTable.Write(Index);              // ushort
					FileTable.Write(Language);           // string
					FileTable.Write(SubNameLanguage);    // string
					FileTable.Write(Path);    // string
					FileTable.Write(QuestUIScalePercent);    // Int32
					Dummy.BinaryRegenSub.Serialize(flyweight.Regen, FileTable);
					Monster.BinaryFlyweight.Serialize(flyweight.Monster, FileTable);
					NPC.BinaryFlyweight.Serialize(flyweight.NPC, FileTable);
					Pet.BinaryFlyweight.Serialize(flyweight.Pet, FileTable);
					Servant.BinaryFlyweight.Serialize(flyweight.Servant, FileTable);
					Stuff.BinaryFlyweight.Serialize(flyweight.Stuff, FileTable);
					MagicDebris.BinaryFlyweight.Serialize(flyweight.MagicDebris, FileTable);
					Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight.Serialize(flyweight.Logic, FileTable);
				}
			}
			/// <summary>
			/// Nothing is read here; binary records are loaded one at a time on demand through
			/// BinaryContainer.
			/// </summary>
			public void Deserialize(Swift.Infra.IO.AReader reader)
			{
			}
			public void Link()
			{
			}
			public void Validate()
			{
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Dummy.Flyweight>
		{
			private static Dummy.Static instance = null;
			/// <summary>
			/// Created on first access and reused afterwards.
			/// </summary>
			public static Dummy.Static Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new Dummy.Static();
					}
					return instance;
				}
			}
		
			public Dummy.Static.CodeIndexContainer BinaryContainer
			{
				get;
				private set;
			}

			/// <summary>
			/// Loads binary dummy records on demand and caches each one under both its index and
			/// its code, so a record first found by code is later found by index without a second
			/// read.
			/// </summary>
			public class CodeIndexContainer
			{
				private Dictionary<System.UInt16, Dummy.BinaryFlyweight> indexTree = new Dictionary<System.UInt16, Dummy.BinaryFlyweight>();
				private Dictionary<String, Dummy.BinaryFlyweight> codeTree = new Dictionary<String, Dummy.BinaryFlyweight>();
				
				public CodeIndexContainer(Swift.Infra.NFlyweight.FileTable fileTable)
				{
					FileTable = fileTable;
				}
				
				public Swift.Infra.NFlyweight.FileTable FileTable 
				{
					get;
					private set;
				}
				
				/// <summary>
				/// The int is cast to UInt16, so values outside 0 to 65535 wrap around; 65537 looks
				/// up index 1.
				/// </summary>
				public Dummy.BinaryFlyweight SearchIndex(int index)
				{
					return SearchIndex((UInt16)index);
				}
				
				/// <summary>
				/// On a cache miss the record is read from the file table; when the file table has
				/// no record for that index the result is null and nothing is cached, so later
				/// calls ask again.
				/// </summary>
				public Dummy.BinaryFlyweight SearchIndex(UInt16 index)
				{
					Dummy.BinaryFlyweight flyweight;
					if (this.indexTree.TryGetValue(index, out flyweight))
					return flyweight;
					Swift.Infra.IO.AReader FileReader = FileTable.GetReader(index);
					if (FileReader == null)
					return null;
					flyweight = new Dummy.BinaryFlyweight();
					this.Deserialize(flyweight, FileReader);
					return flyweight;
				}
				
				public Dummy.BinaryFlyweight SearchCode(string code)
				{
					Dummy.BinaryFlyweight flyweight;
					if (this.codeTree.TryGetValue(code, out flyweight))
					return flyweight;
					Swift.Infra.IO.AReader FileReader = FileTable.GetReader(code);
					if (FileReader == null)
					return null;
					flyweight = new Dummy.BinaryFlyweight();
					this.Deserialize(flyweight, FileReader);
					return flyweight;
				}
				
				/// <summary>
				/// Reads one record in the order Serializer.Serialize wrote it and adds it to both
				/// caches; Dictionary.Add throws if the index or the code is already cached.
				/// </summary>
				private void Deserialize(Dummy.BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
				{
					string Code;
					System.UInt16 Index;
					string Language;
					string SubNameLanguage;
					string Path;
					Int32 UIScalePercent;
					reader.Read(out Code);
					reader.Read(out Index);
					reader.Read(out Language);
					reader.Read(out SubNameLanguage);
					reader.Read(out Path);
					reader.Read(out UIScalePercent);
					flyweight.Code = Code;
					flyweight.Index = Index;
					flyweight.Language = Language;
					flyweight.SubNameLanguage = SubNameLanguage;
					// Path itself is not kept; only the asset inserted for it is.
					flyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(Path, false);
					flyweight.QuestUIScalePercent = UIScalePercent;
					// Only the SD path building is guarded, so a failure there is logged and the
					// reads that follow still start at the right stream position.
					try
					{
						var path = Path.Split("\\/".ToCharArray());
						if (!string.IsNullOrEmpty(Path) && path.Length != 0)
						{
							var filename = path[path.Length - 1];
							// Same rule as OnAfterLoad: "_SD" is appended to the folder, and the
							// filename is put back after it.
							var path_sd = Path.Substring(0, Path.Length - filename.Length - 1) + "_SD/";
							flyweight.AssetFlyweightSD = Path == string.Empty ? null : NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path_sd + filename, false);
						}

					}
					catch (System.Exception e)
					{
						UnityEngine.Debug.LogError(e.ToString());
					}
					Dummy.BinaryRegenSub.Deserialize(flyweight.Regen, reader);
					Monster.BinaryFlyweight.Deserialize(flyweight.Monster, reader);
					NPC.BinaryFlyweight.Deserialize(flyweight.NPC, reader);
					Pet.BinaryFlyweight.Deserialize(flyweight.Pet, reader);
					Servant.BinaryFlyweight.Deserialize(flyweight.Servant, reader);
					Stuff.BinaryFlyweight.Deserialize(flyweight.Stuff, reader);
					MagicDebris.BinaryFlyweight.Deserialize(flyweight.MagicDebris, reader);
					// Logic receives Code and Index before it reads its own part of the record.
					flyweight.Logic.Code = flyweight.Code;
					flyweight.Logic.Index = flyweight.Index;
					Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight.Deserialize(flyweight.Logic, reader);

					List<Chitchat.Flyweight> chitList;
					// Example: two chitchat entries of frequency 3 and 5 for this code give
					// TotalFrequency 8; a code with no entries leaves the list empty and the total
					// at 0.
					ClientLogic.Table.NFlyweight.NMessage.Chitchat.Static.Instance.DummyTree.TryGetValue(Code, out chitList);
					if (chitList != null)
					{
						foreach (Chitchat.Flyweight chitchatFlyweight in chitList)
						{
							flyweight.ChitchatData.FlyweightList.Add(chitchatFlyweight);
							flyweight.ChitchatData.TotalFrequency += chitchatFlyweight.Frequency.Value;
						}
					}
					// Runs on the Pet section of the Logic record after everything else in the
					// record has been read.
					flyweight.Logic.Pet.OnAfterLink();
					this.indexTree.Add(Index, flyweight);
					this.codeTree.Add(Code, flyweight);
				}
			}

			public Static() : base(new Extend())
			{
				// The file table is opened when the facade is created, so Serializer.Serialize and
				// CodeIndexContainer work on the same FileTable object.
				BinaryContainer = new CodeIndexContainer(OpenFileTable(Swift.Infra.NFlyweight.FileTable.Type.Both, false));
				this.SetSerializer(new Serializer());
			}
		}
	}
}
