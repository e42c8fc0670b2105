/*
 * Describes the client hair table in two forms: editable Flyweight rows whose List maps a hair
 * colour to a parts set, and compact BinaryFlyweight records rebuilt from a stream.
 * Serializer.Serialize walks the editable container, writes each record and then hands the paired
 * Logic flyweight the same writer. Deserialize reads the records back in the same field order and
 * registers each one under both code and index, in the client and in the Logic binary containers.
 * Static is the lazily created entry point that installs the serializer and pairs Container with
 * the Logic container.
 */
using System;

namespace ClientLogic.Table.NFlyweight.NCustomize
{
	public class Hair
	{
		/// <summary>
		/// One row of a hair record's List: a hair colour and the parts set used with it, both
		/// referenced by code; Language starts as an empty string when the source leaves it unset.
		/// </summary>
		public class Element : Swift.Infra.NFlyweight.AElement
		{
			public Swift.Infra.NFlyweight.CodeRef<HairColor.Flyweight> HairColor;
			public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NItem.PartsSet.Flyweight> PartsSet;
			public Swift.Infra.NFlyweight.Text Language;
		
			public Element() : base()
			{
				this.HairColor = new Swift.Infra.NFlyweight.CodeRef<HairColor.Flyweight>("HairColor", this);
				this.PartsSet = new Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NItem.PartsSet.Flyweight>("PartsSet", this);
				this.Language = new Swift.Infra.NFlyweight.Text("Language", this);
				this.Language.SetDefault(@"");
			}
		}
		
		[Swift.Infra.NFlyweight.Flyweight("Client.Hair")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.Text Language;
			public Swift.Infra.NFlyweight.Elements<Hair.Element> List;
			public Swift.Infra.NFlyweight.Text ResourcePath;
		
			public Flyweight() : base()
			{
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.Language = new Swift.Infra.NFlyweight.Text("Language", this);
				this.ResourcePath = new Swift.Infra.NFlyweight.Text("ResourcePath", this);
				this.List = new Swift.Infra.NFlyweight.Elements<Hair.Element>("List", this);
			}
			public Logic.NTable.NFlyweight.NCustomize.Hair.Flyweight Logic
			{
				get
				{
					// Returns null when the paired object is absent or is not a Logic hair
					// flyweight.
					return this.pair as Logic.NTable.NFlyweight.NCustomize.Hair.Flyweight;
				}
			}
		}
		
		/// <summary>
		/// Hooks the facade invokes around load, validation and linking; all three do nothing for
		/// this table.
		/// </summary>
		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend() : base()
			{
			}
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<System.String, System.String> row)
			{
			}
			public void OnAfterValidate()
			{
			}
			public void OnAfterLink()
			{
			}
		}
		
		/// <summary>
		/// Runtime form of one hair record, filled by Serializer.Deserialize; its Logic counterpart
		/// is created with it and points back to it through pair.
		/// </summary>
		public class BinaryFlyweight
		{
			public String Code;
			public System.UInt16 Index;
			public String Language;
			public Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight();
		
			/// <summary>
			/// Keyed by the resolved hair-colour flyweight, so each colour can appear at most once
			/// per record.
			/// </summary>
			public System.Collections.Generic.Dictionary<HairColor.Flyweight, Hair.BinaryFlyweight.Element> ElementTree
			{
				get;
				private set;
			}
		
			public BinaryFlyweight()
			{
				Logic.pair = this;
				this.ElementTree = new System.Collections.Generic.Dictionary<HairColor.Flyweight, Hair.BinaryFlyweight.Element>();
			}
			/// <summary>
			/// Gives the parts set for one hair colour, or null when this record has no entry for
			/// that colour or when the stored index cannot be resolved.
			/// </summary>
			public ClientLogic.Table.NFlyweight.NItem.PartsSet.BinaryFlyweight SearchPartsSet(HairColor.Flyweight hairColorFlyweight)
			{
				Hair.BinaryFlyweight.Element value;
				if (ElementTree.TryGetValue(hairColorFlyweight, out value))
				return value.BinaryPartsSet;
				else
				return null;
			}
			
			public class Element
			{
				public HairColor.Flyweight HairColor;
				public String Language;
				public System.UInt16 BinaryPartsSetIndex;
				private ClientLogic.Table.NFlyweight.NItem.PartsSet.BinaryFlyweight binaryPartsSet;
			
				public Element()
				{
				}
				/// <summary>
				/// Resolves the parts set from its stored index on first use and caches it; a
				/// failed lookup leaves the field null, so the lookup is tried again on the next
				/// access.
				/// </summary>
				public ClientLogic.Table.NFlyweight.NItem.PartsSet.BinaryFlyweight BinaryPartsSet
				{
					get
					{
						if (this.binaryPartsSet == null)
						{
							ClientLogic.Table.NFlyweight.NItem.PartsSet.Static.Instance.IndexTree.TryGetValue(this.BinaryPartsSetIndex, out this.binaryPartsSet);
						}
						return this.binaryPartsSet;
					}
				}
			}
		}
		
		public class Serializer : Swift.Infra.NSheet.ISerializer
		{
			public Serializer() : base()
			{
			}
			public void Serialize(Swift.Infra.IO.AWriter writer)
			{
				// Each record is written as Code, Index, Language and the element count, then each
				// element's hair colour, language and parts-set index, then the Logic data;
				// Deserialize must read in exactly this order.
				foreach (Swift.Infra.NFlyweight.AFlyweight pair in Hair.Static.Instance.Container)
				{
					Hair.Flyweight flyweight = pair as Hair.Flyweight;
					var Code = flyweight.Code.Value;
					var Index = flyweight.Index.Value;
					var Language = flyweight.Language.Value;
					var List = flyweight.List;
					System.Int32 listCount = List.Count;
					writer.Write(Code);
					writer.Write(Index);
					writer.Write(Language);
					writer.Write(listCount);
					foreach (Hair.Element column in List)
					{
						var HairColor = column.HairColor.Value;
						var Language0 = column.Language.Value;
						// A missing parts set is written as index 0, so on reading, that element's
						// BinaryPartsSet is looked up under index 0.
						var PartsSet = column.PartsSet.Flyweight == null ? (System.UInt16)0 : column.PartsSet.Flyweight.Index.Value;
						writer.Write(HairColor);
						writer.Write(Language0);
						writer.Write(PartsSet);
					}
					Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight.Serialize(flyweight.Logic, writer);
				}
			}
			public void Deserialize(Swift.Infra.IO.AReader reader)
			{
				string Code;
				System.UInt16 Index;
				string Language;
				// Reads records until reading a code fails, which the loop treats as the end of
				// the stream.
				while (reader.Read(out Code))
				{
					reader.Read(out Index);
					reader.Read(out Language);
					Hair.BinaryFlyweight binaryFlyweight = new Hair.BinaryFlyweight();
					binaryFlyweight.Code = Code;
					binaryFlyweight.Index = Index;
					binaryFlyweight.Language = Language;
					Int32 listCount;
					reader.Read(out listCount);
					for (int i = 0; i < listCount; i++)
					{
						Hair.BinaryFlyweight.Element element = new Hair.BinaryFlyweight.Element();
						string HairColor;
						reader.Read(out HairColor);
						string Language0;
						reader.Read(out Language0);
						System.UInt16 PartsSet;
						reader.Read(out PartsSet);
						// The hair colour is stored as a code and turned back into a flyweight
						// here, so the HairColor container must already hold its records for this
						// to find it; Dictionary.Add below throws if two elements share a colour
						// or if the lookup gives null.
						element.HairColor = ClientLogic.Table.NFlyweight.NCustomize.HairColor.Static.Instance.Container.SearchCode(HairColor);
						element.Language = Language0;
						element.BinaryPartsSetIndex = PartsSet;
						binaryFlyweight.ElementTree.Add(element.HairColor, element);
					}
					Hair.Static.Instance.BinaryContainer.Insert(Code, binaryFlyweight);
					Hair.Static.Instance.BinaryContainer.Insert(Index, binaryFlyweight);
					// Code and Index are copied to the Logic side before its own Deserialize reads
					// the rest of the record from the same reader.
					binaryFlyweight.Logic.Code = Code;
					binaryFlyweight.Logic.Index = Index;
					Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight.Deserialize(binaryFlyweight.Logic, reader);
					Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.Insert(Code, binaryFlyweight.Logic);
					Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.Insert(Index, binaryFlyweight.Logic);
				}
			}
			public void Link()
			{
			}
			public void Validate()
			{
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Hair.Flyweight>
		{
			private static Hair.Static instance = null;
			/// <summary>
			/// Created on first access; later calls get the same instance.
			/// </summary>
			public static Hair.Static Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new Hair.Static();
					}
					return instance;
				}
			}
		
			public Swift.Infra.NFlyweight.BinaryContainer<Hair.BinaryFlyweight> BinaryContainer
			{
				get;
				private set;
			}
		
			public Static() : base(new Extend())
			{
				// Reading the Logic facade's Instance here creates it first if needed, so the two
				// containers are linked as soon as this facade exists.
				this.Container.Pair = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.Container;
				BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<Hair.BinaryFlyweight>();
				this.SetSerializer(new Serializer());
			}
		}
	}
}
