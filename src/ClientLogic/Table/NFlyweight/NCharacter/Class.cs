/*
 * Defines the client character class table in sheet and binary forms, each paired with a
 * logic-side class. Serialize writes, per sheet row, the index, code, two icons, class name and
 * the default body's index. Deserialize reads rows back until the index read fails, registers each
 * BinaryFlyweight by code and index, and registers its logic pair by code. Default bodies are
 * looked up in the Body binary container on first access, so that container must be filled before
 * DefaultBodyRef is read.
 */
using Swift.Infra.IO;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NCustomize;
using PairFlyweight = Logic.NTable.NFlyweight.NCharacter.Class.Flyweight;
using PairBinaryFlyweight = Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight;
using PairStatic = Logic.NTable.NFlyweight.NCharacter.Class.Static;
using Logic.NTable.NFlyweight.NCharacter;

namespace ClientLogic.Table.NFlyweight.NCharacter
{
	public class Class
	{
		[Flyweight("Client.Class")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public Code Code;
			public Text ActiveIcon;
			public Text InActiveIcon;
			public Text ClassName;
			/// <summary>
			/// Sheet reference read from the column DefaultBodyRef; the property of that name below
			/// returns the resolved binary body.
			/// </summary>
			public CodeRef<ClientLogic.Table.NFlyweight.NCustomize.Body.Flyweight> SheetDefaultBodyRef = null;

			public ClientLogic.Table.NFlyweight.NCustomize.Body.BinaryFlyweight defaultBodyRef = null;
			public ClientLogic.Table.NFlyweight.NCustomize.Body.BinaryFlyweight DefaultBodyRef
			{
				get
				{
					if (defaultBodyRef == null)
						defaultBodyRef = ClientLogic.Table.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchCode(SheetDefaultBodyRef.Value);
					return defaultBodyRef;
				}
			}

			public PairFlyweight Logic
			{
				get
				{
					// The as cast yields null if the inherited pair is not a logic class
					// flyweight.
					return pair as PairFlyweight;
				}
			}

			public Flyweight()
			{
				Index = new Index("Index", this);
				Code = new Code("Code", this);
				ActiveIcon = new Text("ActiveIcon", this);
				InActiveIcon = new Text("InActiveIcon", this);
				ClassName = new Text("ClassName", this);
				SheetDefaultBodyRef = new CodeRef<ClientLogic.Table.NFlyweight.NCustomize.Body.Flyweight>("DefaultBodyRef", this);
			}
		}

		class Extend : IExtend
		{
			public Extend() { }
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}

		public class BinaryFlyweight
		{
			public ushort Index;
			public string Code;
			public string ActiveIcon;
			public string InActiveIcon;
			public string ClassName;
			/// <summary>
			/// Body Index as read from the stream; a row without a body was written as 0.
			/// </summary>
			public ushort defaultBodyIndex;
			public ClientLogic.Table.NFlyweight.NCustomize.Body.BinaryFlyweight defaultBodyRef = null;
			public ClientLogic.Table.NFlyweight.NCustomize.Body.BinaryFlyweight DefaultBodyRef
			{
				get
				{
					if (defaultBodyRef == null)
						defaultBodyRef = ClientLogic.Table.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchIndex(defaultBodyIndex);
					return defaultBodyRef;
				}
			}

			public PairBinaryFlyweight Logic = new PairBinaryFlyweight();
			public BinaryFlyweight()
				: base()
			{
				// Back-links the logic pair so it can reach this client object.
				Logic.pair = this;
			}
		}

		public class Serializer : ISerializer
		{
			public Serializer()
				: base()
			{
			}
			public void Serialize(Swift.Infra.IO.AWriter writer)
			{
				foreach (AFlyweight item in Static.Instance.Container)
				{
					Class.Flyweight a = item as Class.Flyweight;
					ushort Index = a.Index.Value;
					string Code = a.Code.Value;
					string ActiveIcon = a.ActiveIcon.Value;
					string InActiveIcon = a.InActiveIcon.Value;
					string ClassName = a.ClassName.Value;
					// Writes the body's Index value, which the binary DefaultBodyRef later passes
					// to SearchIndex; a missing body becomes 0.
					ushort DefaultBodyRef = a.SheetDefaultBodyRef.Flyweight == null ? (ushort)0 : a.SheetDefaultBodyRef.Flyweight.Index.Value;
					writer.Write(Index);
					writer.Write(Code);
					writer.Write(ActiveIcon);
					writer.Write(InActiveIcon);
					writer.Write(ClassName);
					writer.Write(DefaultBodyRef);
				}
			}

			public void Deserialize(Swift.Infra.IO.AReader reader)
			{
				while (true)
				{
					ushort Index;
					// The index is the first field of every row, and a failed read of it ends the
					// loop.
					bool isEnd = reader.Read(out Index);
					if (!isEnd)
						break;
					string Code;
					string ActiveIcon;
					string InActiveIcon;
					string ClassName;
					ushort DefaultBodyIndex;
					reader.Read(out Code);
					reader.Read(out ActiveIcon);
					reader.Read(out InActiveIcon);
					reader.Read(out ClassName);
					reader.Read(out DefaultBodyIndex);
					Class.BinaryFlyweight a = new Class.BinaryFlyweight();
					a.Index = Index;
					a.Code = Code;
					a.ActiveIcon = ActiveIcon;
					a.InActiveIcon = InActiveIcon;
					a.ClassName = ClassName;
					a.defaultBodyIndex = DefaultBodyIndex;
					Class.Static.Instance.BinaryContainer.Insert(Code, a);
					Class.Static.Instance.BinaryContainer.Insert(Index, a);

					a.Logic.Code = Code;
					a.Logic.Index = Index;
					// The logic pair is registered by code only, while the client object gets both
					// keys.
					PairStatic.Instance.BinaryContainer.Insert(Code, a.Logic);
				}
			}

			public void Link()
			{

			}

			public void Validate()
			{

			}
		}

		public class Static : Facade<Class.Flyweight>
		{
			private static Class.Static instance = new Class.Static();
			public static Class.Static Instance
			{
				get
				{
					return instance;
				}
			}

			public BinaryContainer<Class.BinaryFlyweight> BinaryContainer { get; private set; }

			public Static() : base(new Class.Extend())
			{
				// Pairs the sheet container with the logic class container; Flyweight.Logic reads
				// the pair this sets up.
				Container.Pair = PairStatic.Instance.Container;
				BinaryContainer = new BinaryContainer<Class.BinaryFlyweight>();
				SetSerializer(new Class.Serializer());
			}
		}	
	}
}
