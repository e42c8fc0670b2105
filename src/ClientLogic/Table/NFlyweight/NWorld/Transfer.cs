/*
 * Defines client-side transfer rows, each with an index and an X/Y position, and a singleton
 * facade whose container is paired with the logic-side transfer container when it is built. After
 * validation, an extension hook compares the list counts of the two containers. If they differ, it
 * reports a validation failure, then reports a link failure for each logic row whose pair is null.
 */
using System;
using System.Collections.Generic;
using Generic_Flyweight = Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NBattle;
using Swift.Infra.NSheet;

namespace ClientLogic.Table.NFlyweight.NWorld
{
	public class Transfer
	{
		#region Flyweight
		[Generic_Flyweight.Flyweight("Client.Transfer")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			#region variable
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.Integer PositionX;
			public Swift.Infra.NFlyweight.Integer PositionY;
			#endregion
			#region constructor
			public Flyweight()
			{
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.PositionX = new Swift.Infra.NFlyweight.Integer("PositionX", this);
				this.PositionY = new Swift.Infra.NFlyweight.Integer("PositionY", this);
				// Rows that give no PositionX or PositionY value get 0.
				this.PositionX.SetDefault(0);
				this.PositionY.SetDefault(0);
			}
			#endregion
			/// <summary>
			/// Returns null if there is no pair, or if the pair is not a logic transfer flyweight.
			/// </summary>
			public Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight Logic { get { return this.pair as Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight; } }
		}
		#endregion
		public class Static : Swift.Infra.NFlyweight.Facade<Transfer.Flyweight>
		{
			#region constructor
			public Static() : base(new Extend())
			{
				// Links the two containers so that rows can be matched by pair.
				this.Container.Pair = Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.Container;
			}
			#endregion
			#region attribute
			private static Transfer.Static instance = new Transfer.Static();
			public static Transfer.Static Instance
			{
				get { return Transfer.Static.instance; }
			}
			#endregion
		}
		#region Extend
		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			#region constructor
			public Extend() { }
			#endregion
			#region IExtend
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, Dictionary<string, string> row) { }
			public void OnAfterLink() { }
			public void OnAfterValidate()
			{
				// Only a count mismatch starts the per-row check, so equal counts with different
				// indexes are not reported here.
				if(Transfer.Static.Instance.Container.ListCount != Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.Container.ListCount)
				{
					Swift.Infra.NSheet.Static.Error.ValidateFail("Logic Transfer Table List not same count");
					foreach(Swift.Infra.NFlyweight.AFlyweight a in Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.Container)
					{
						Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight l = a as Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight;
						// A logic row with no client counterpart keeps a null pair, so its index
						// is reported.
						if(a.pair == null)
						{
							Swift.Infra.NSheet.Static.Error.LinkFail("Index",
												  "Not Exist Index " + l.Index.Value,
												  "존재하지 않는 Index " + l.Index.Value);
						}
					}
				}
			}
			#endregion
		}
		#endregion
	}
}
