/*
 * Defines the icon table, whose rows pair a code with a file path, and adds a code-keyed binary
 * store for those rows. Each row's Code and Path are written into a file table owned by the
 * singleton facade, and SearchCode reads one row back by its code. The singleton constructor
 * creates BinaryContainer before it sets the serializer, so Serialize always finds the file table
 * ready. Loading hooks and the Deserialize, Link and Validate steps do nothing.
 */
using System;
using System.Collections.Generic;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Type = System.Type;

/// <summary>
/// 图标
/// </summary>
namespace ClientLogic.Table.NFlyweight.NUI
{
	public class Icon
	{
		[Flyweight("Client.Icon")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// 标识
			/// </summary>
			public Swift.Infra.NFlyweight.Code Code;
			/// <summary>
			/// 文件路径
			/// </summary>
			public Swift.Infra.NFlyweight.Text Path;

			public Flyweight()
			{
				// Each column object gets its column name and this row as its owner, and Path
				// defaults to an empty string when no value is given.
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Path = new Swift.Infra.NFlyweight.Text("Path", this);
				this.Path.SetDefault(string.Empty);
			}
		}

		/// <summary>
		/// Every hook is empty, so icon rows need no extra work after load, link or validation.
		/// </summary>
		class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}

		/// <summary>
		/// 编码二进制存取对象
		/// </summary>
		public class BinaryFlyweight
		{
			/// <summary>
			/// 标识
			/// </summary>
			public string Code;


			/// <summary>
			/// 文件路径
			/// </summary>
			public string Path;

			public BinaryFlyweight() {}
		}

		public class Serializer : Swift.Infra.NSheet.ISerializer
		{
			public void Serialize(AWriter writerOld)
			{
				// Rows come from the facade's Container and go into the file table that SearchCode
				// later reads.
				Swift.Infra.NFlyweight.FileTable fileTable = Static.Instance.BinaryContainer.FileTable;
				foreach (Flyweight self in Static.Instance.Container)
				{
					string Code = self.Code.Value;
					string Path = self.Path.Value;

					// Each record is the code followed by one Path value, and SearchCode reads
					// exactly one string after looking up the code. A new field must be written
					// and read in the same order.
					fileTable.AddWrite(Code);
					fileTable.Write(Path);
				}
			}

			/// <summary>
			/// The binary data is never read back through the serializer, only through
			/// CodeContainer.SearchCode.
			/// </summary>
			public void Deserialize(AReader reader)
			{
				// don't support
			}

			public void Link()
			{
				// don't support
			}

			public void Validate()
			{
				// don't support
			}
		}

		public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
				// The file table is opened as code-only, with false as the second argument, and
				// wrapped before the serializer is set.
				this.BinaryContainer = new CodeContainer(this.OpenFileTable(Swift.Infra.NFlyweight.FileTable.Type.CodeOnly, false));
				this.SetSerializer(new Serializer());
			}

			static Static instance = null;
			public static Static Instance
			{
				get
				{
					// The facade is built on first access and then reused.
					if (instance == null)
					{
						instance = new Static();
					}
					return instance;
				}
			}

			/// <summary>
			/// 编号容器，只提供编号的二进制存取
			/// </summary>
			public CodeContainer BinaryContainer
			{
				get;
				private set;
			}

			public class CodeContainer
			{
				public CodeContainer(Swift.Infra.NFlyweight.FileTable fileTable)
				{
					this.FileTable = fileTable;
				}

				public Swift.Infra.NFlyweight.FileTable FileTable
				{
					get;
					private set;
				}

				/// <summary>
				/// 根据编号检索
				/// </summary>
				public BinaryFlyweight SearchCode(string code)
				{
					// A null reader means the code has no record, so the caller gets null rather
					// than an empty object.
					AReader reader = FileTable.GetReader(code);
					if (reader == null)
					{
						return null;
					}

					BinaryFlyweight flyweight = new BinaryFlyweight();

					string Path;
					reader.Read(out Path);

					flyweight.Code = code;
					flyweight.Path = Path;
					return flyweight;
				}
			}
		}
	}
}
