/*
 * Defines the client-side rate info table, which merges several sheet rows that share a Code into
 * a single stored row. Each sheet row carries one TSubInfo and a Type. The first row seen for a
 * code is inserted into the container, and later rows with that code only add their TSubInfo to
 * the first row's Normal or Special dictionary, keyed by Order. The table has no logic-side pair,
 * and its link and validate hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NRandomBox
{
	/// <summary> 뽑기 확률 정보 </summary>
	public class RateInfo
	{
		[Flyweight("Client.RateInfo")]
		public class Flyweight : AFlyweight
		{
			public Text Code;
			public Text Type;

			/// <summary>
			/// SubInfo is the single sub-record from this sheet row; after loading, the stored
			/// row's two dictionaries hold the sub-records of every row with its code.
			/// </summary>
			public TSubInfo SubInfo;
			/// <summary>
			/// The dictionaries are keyed by Order, so two rows with the same code, Type and Order
			/// make Dictionary.Add throw an ArgumentException.
			/// </summary>
			public Dictionary<int, TSubInfo> NormalSubInfoTree = new Dictionary<int, TSubInfo>();
			public Dictionary<int, TSubInfo> SpecialSubInfoTree = new Dictionary<int, TSubInfo>();

			public Flyweight()
			{
				Code = new Text("Code", this);
				Type = new Text("Type", this);
				SubInfo = new TSubInfo("SubInfo", this);
			}

			#region class		- 서브 플라이급
			public class TSubInfo : SubFlyweight
			{
				public Integer Order;
				public Text Grade;
				public Text Class;
				public Text Level;
				public Text TransactionInfo;
				public Integer Rate;

				public TSubInfo(string name, AFlyweight flyweight)
					: base(name, flyweight)
				{
					Order = new Integer("Order", this);
					Grade = new Text("Grade", this);
					Class = new Text("Class", this);
					Level = new Text("Level", this);
					TransactionInfo = new Text("TransactionInfo", this);
					Rate = new Integer("Rate", this);
				}
			}
			#endregion class	- 서브 플라이급
		}

		class Extend : IExtend
		{
			#region IExtend
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				var flyData = flyweight as Flyweight;
				// Worked example: rows (A, Normal, 1), (A, Special, 1) and (A, Normal, 2) leave
				// the first A row with Normal keys {1, 2} and Special key {1}.
				var existFlyweight = RateInfo.Static.Instance.Container.SearchCode(flyData.Code.Value);
				if (existFlyweight != null)
				{
					// string.Equals is ordinal and case-sensitive, so "normal" falls through to
					// the Type error.
					if (flyData.Type.Value.Equals("Normal")==true)
						existFlyweight.NormalSubInfoTree.Add(flyData.SubInfo.Order.Value, flyData.SubInfo);
					else if (flyData.Type.Value.Equals("Special")==true)
						existFlyweight.SpecialSubInfoTree.Add(flyData.SubInfo.Order.Value, flyData.SubInfo);
					else
						Swift.Infra.NSheet.Static.Error.CriticalLoadFail("Type", "Not Exist Type : " + flyData.Type.Value, "존재하지 않는 Type : " + flyData.Type.Value);
					// Returning here keeps merged rows out of the container, so SearchCode finds
					// one row per code.
					return;
				}

				if (flyData.Type.Value.Equals("Normal") == true)
					flyData.NormalSubInfoTree.Add(flyData.SubInfo.Order.Value, flyData.SubInfo);
				else if (flyData.Type.Value.Equals("Special") == true)
					flyData.SpecialSubInfoTree.Add(flyData.SubInfo.Order.Value, flyData.SubInfo);
				else
					Swift.Infra.NSheet.Static.Error.CriticalLoadFail("Type", "Not Exist Type : " + flyData.Type.Value, "존재하지 않는 Type : " + flyData.Type.Value);
				// A first row with an unknown Type is still inserted after the error, with both
				// dictionaries empty.
				RateInfo.Static.Instance.Container.Insert(flyData.Code.Value, flyweight);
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
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }
			public Static() 
				: base(new Extend())
			{
			}
		}
	}
}
