/*
 * Defines master piece rows that hold only a Code column, with load, link and validate hooks that
 * do nothing, exposed through an eagerly created singleton facade.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NMasterPiece;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NMasterPiece
{
	public class MasterPiece
	{
		#region Flyweight
		[Flyweight("MasterPiece")]
		public class Flyweight : AFlyweight
		{
			public Code Code;

			public Flyweight()
			{
				this.Code = new Code("Code", this);
			}
		}
		#endregion

		#region Extend
		class Extend : IExtend
		{
			public Extend()
			{
			}

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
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
