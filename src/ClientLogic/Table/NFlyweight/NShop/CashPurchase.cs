/*
 * Defines the client-side cash shop table, whose rows hold an index and a label icon. The Extend
 * hooks are empty, and the Static singleton is created eagerly without pairing its container with
 * any logic-side table.
 */
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NShop
{
	/// <summary> 캐쉬샵 </summary>
	public class CashPurchase
	{
		[Flyweight("Client.CashPurchase")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			#region progress
			public Text LabelIcon;
			#endregion progress

			/// <summary>
			/// As in the other tables, each field's name string and this owner are passed in at
			/// construction.
			/// </summary>
			public Flyweight()
			{
				Index = new Index("Index", this);
				LabelIcon = new Text("LabelIcon", this);
			}
		}

		class Extend : IExtend
		{
			#region IExtend
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
			#endregion IExtend
		}

		public class Static : Facade<Flyweight>
		{
			/// <summary>
			/// The instance is created in the static initializer, so the container exists before
			/// any row is loaded.
			/// </summary>
			static CashPurchase.Static instance = new CashPurchase.Static();
			public static CashPurchase.Static Instance { get { return instance; } }
			public Static()
				: base(new Extend())
			{
			}
		}
	}
}
