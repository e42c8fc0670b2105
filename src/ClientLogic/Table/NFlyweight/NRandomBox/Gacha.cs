/*
 * Defines the client-side gacha table, one row per gacha, holding a code, a reference to a rate
 * info row and a localized title. The Static singleton links its container to the logic-side Gacha
 * container when it is built, and each row's Logic property reads its matching logic row through
 * pair. Extend checks each loaded row for a rate code, and after validation compares the row
 * counts of the two tables and reports logic rows that have no client match.
 */
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NRandomBox
{
	/// <summary> 뽑기 리스트 </summary>
	public class Gacha
	{
		[Flyweight("Client.Gacha")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public CodeRef<RateInfo.Flyweight> RateInfoCode;
			#region 언어
			public Text RateInfoTitleLanguage;
			#endregion 언어

			/// <summary>
			/// Each field is built with a name string and this row as its owner, so the name
			/// strings must match the names the sheet data uses.
			/// </summary>
			public Flyweight()
			{
				Code = new Code("Code", this);
				RateInfoCode = new CodeRef<RateInfo.Flyweight>("RateInfoCode", this);
				RateInfoTitleLanguage = new Text("RateInfoTitleLanguage", this);
			}

			/// <summary>
			/// The as cast yields null when pair is unset or is not a logic Gacha row, so callers
			/// get null rather than an exception.
			/// </summary>
			public Logic.NTable.NFlyweight.NRandomBox.Gacha.Flyweight Logic { get { return pair as Logic.NTable.NFlyweight.NRandomBox.Gacha.Flyweight; } }
		}

		class Extend : IExtend
		{
			#region IExtend
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				var flyData = flyweight as Gacha.Flyweight;
				{
					// Debug.Break pauses the Unity editor but does not return, so the row is still
					// kept after the failure is reported.
					if (string.IsNullOrEmpty(flyData.RateInfoCode.Value))
					{
						Swift.Infra.NSheet.Static.Error.CriticalLoadFail("RateInfoCode", "Null or Empty : " + flyData.Code.Value, "Null or Empty : " + flyData.Code.Value);
						Debug.Break();
					}
				}
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
				// The per-row walk runs only when the counts differ; for example, 10 client rows
				// against 12 logic rows gives one ValidateFail and then one LinkFail per logic row
				// with a null pair.
				if (Gacha.Static.Instance.Container.ListCount != Logic.NTable.NFlyweight.NRandomBox.Gacha.Static.Instance.Container.ListCount)
				{
					Swift.Infra.NSheet.Static.Error.ValidateFail("Logic Gacha Table List not same count");
					foreach (AFlyweight flyweight in Logic.NTable.NFlyweight.NRandomBox.Gacha.Static.Instance.Container)
					{
						var data = flyweight as Logic.NTable.NFlyweight.NRandomBox.Gacha.Flyweight;
						if (data.pair == null)
						{
							Swift.Infra.NSheet.Static.Error.LinkFail("Code", "Not Exist Code " + data.Code.Value, "존재하지 않는 Code " + data.Code.Value);
						}
					}
				}
			}
			#endregion IExtend
		}

		public class Static : Facade<Flyweight>
		{
			static Gacha.Static instance = new Gacha.Static();
			public static Gacha.Static Instance { get { return instance; } }
			public Static()
				: base(new Extend())
			{
				// Reading the logic singleton here forces it to exist before this container is
				// paired with it.
				Container.Pair = Logic.NTable.NFlyweight.NRandomBox.Gacha.Static.Instance.Container;
			}
		}
	}
}
