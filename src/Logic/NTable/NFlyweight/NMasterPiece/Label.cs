/*
 * Defines master piece label rows, each with a code, an index, two flags, icon names and a
 * language text, exposed through an eagerly created singleton facade. After each row loads, its
 * Code text is mapped onto the EType enum.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
namespace Logic.NTable.NFlyweight.NMasterPiece
{
	public class Label
	{
		#region Flyweight
		[Flyweight("MasterPieceLabel")]
		public class Flyweight : AFlyweight
		{
			public enum EType { Special, Red, Black, Master }
			public Code Code;
			public Index Index;
			public Bool Base;
			public Bool Cost;
			public Text IconName;
			public Text ResultIconName;
			public Text Language;
			public EType eType;
			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Base = new Bool("Base", this);
				this.Cost = new Bool("Cost", this);
				this.IconName = new Text("IconName", this);
				this.ResultIconName = new Text("ResultIconName", this);
				this.Language = new Text("Language", this);
                this.ResultIconName.SetDefault(string.Empty);
				
			}
		}
		#endregion

		#region Extend
		class Extend : IExtend
		{
			public Extend()
			{
			}

			/// <summary>
			/// Compares Code against the four names case-sensitively. Any other code raises a
			/// critical load failure and leaves eType at its default value, Special.
			/// </summary>
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				Flyweight general = flyweight as Flyweight;
				if(general.Code.Value.Equals("Special"))
				{
					general.eType = Flyweight.EType.Special;
				}
				else if(general.Code.Value.Equals("Red"))
				{
					general.eType = Flyweight.EType.Red;
				}
				else if(general.Code.Value.Equals("Black"))
				{
					general.eType = Flyweight.EType.Black;
				}
				else if(general.Code.Value.Equals("Master"))
				{
					general.eType = Flyweight.EType.Master;
				}
				else
				{
					Swift.Infra.NSheet.Static.Error.CriticalLoadFail("Type", "Not Exist Type : " + general.Code.Value, "존재하지 않는 Type : " + general.Code.Value);
				}
			}
			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}
		#endregion

		#region Static
		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
			}

			static Static instance = new Static();
			public static Static Instance { get { return instance; } }
		}
		#endregion
	}
}
