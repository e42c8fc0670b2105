/*
 * Defines the client-side random box table, whose rows are identified by an Expiration sub-record
 * rather than by a plain code. Each loaded row must carry a rate info code and is then added to
 * the client ExpirationContainer. The Static singleton pairs its container with the logic
 * RandomBox container, but the Logic property finds its logic row by searching the logic-side
 * ExpirationContainer by Expiration index, not by following pair. After validation, a row-count
 * mismatch between the client and logic tables is reported, together with each logic row that has
 * no pair.
 */
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NRandomBox
{
	/// <summary> 랜덤박스 리스트 </summary>
	public class RandomBox
	{
		[Flyweight("Client.RandomBox")]
		public class Flyweight : AFlyweight
		{
			public Logic.NTable.NSubFlyweight.Expiration.Flyweight Expiration;
			#region unique
			/// <summary> 확율 코드 </summary>
			public CodeRef<RateInfo.Flyweight> RateInfoCode;
			#endregion unique
			#region 언어
			public Text RateInfoTitleLanguage;
			#endregion 언어

			#region enum
			/// <summary>
			/// __Max__ follows the three real values, so it equals 3 and can serve as their count.
			/// </summary>
			public enum EType
			{
				Pandora = 0,
				Epi = 1,
				Alicia = 2,
				__Max__
			}
			/// <summary>
			/// Unlike the other fields, eType is not built with a name and owner in the
			/// constructor.
			/// </summary>
			public RandomBox.Flyweight.EType eType;
			#endregion enum

			public Flyweight()
			{
				Expiration = new Logic.NTable.NSubFlyweight.Expiration.Flyweight("Expiration", this);
				RateInfoCode = new CodeRef<RateInfo.Flyweight>("RateInfoCode", this);
				RateInfoTitleLanguage = new Text("RateInfoTitleLanguage", this);
			}

			/// <summary>
			/// The lookup uses the logic table's own ExpirationContainer keyed by Expiration.Index,
			/// so it works without pair; the as cast gives null if the found object is not a logic
			/// RandomBox row.
			/// </summary>
			public Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight Logic { get { return global::Logic.NTable.NFlyweight.NRandomBox.RandomBox.Static.Instance.ExpirationContainer.Search(Expiration.Index.Value) as Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight; } }
		}

		class Extend : IExtend
		{
			#region IExtend
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				var flyData = flyweight as RandomBox.Flyweight;
				#region unique예외
				{
					if (string.IsNullOrEmpty(flyData.RateInfoCode.Value))
					{
						// Rows here have no Code field, so the error message uses the code held in
						// Expiration.
						Swift.Infra.NSheet.Static.Error.CriticalLoadFail("RateInfoCode", "Null or Empty : " + flyData.Expiration.Code.Value, "Null or Empty : " + flyData.Expiration.Code.Value);
						Debug.Break();
					}
				}
				#endregion unique예외
				// This runs even after a missing rate code has been reported, because Debug.Break
				// does not leave the method.
				RandomBox.Static.Instance.ExpirationContainer.Insert(flyData.Expiration, true);
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
				// This uses the same count check as the gacha table: logic rows whose pair is null
				// are listed only when the two counts differ.
				if (RandomBox.Static.Instance.Container.ListCount != Logic.NTable.NFlyweight.NRandomBox.RandomBox.Static.Instance.Container.ListCount)
				{
					Swift.Infra.NSheet.Static.Error.ValidateFail("Logic RandomBox Table List not same count");
					foreach (AFlyweight flyweight in Logic.NTable.NFlyweight.NRandomBox.RandomBox.Static.Instance.Container)
					{
						var data = flyweight as Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight;
						if (flyweight.pair == null)
						{
							Swift.Infra.NSheet.Static.Error.LinkFail("Code", "Not Exist Code " + data.Expiration.Code.Value, "존재하지 않는 Code " + data.Expiration.Code.Value);
						}
					}
				}
			}
			#endregion IExtend
		}

		public class Static : Facade<Flyweight>
		{
			static RandomBox.Static instance = new RandomBox.Static();
			public static RandomBox.Static Instance { get { return instance; } }
			public Logic.NTable.NSubFlyweight.Expiration.Container ExpirationContainer { get; private set; }
			public Static()
				: base(new Extend())
			{
				// The container gets the same name string as this table's Flyweight attribute;
				// only this constructor assigns it.
				ExpirationContainer = new Logic.NTable.NSubFlyweight.Expiration.Container("Client.RandomBox");
				Container.Pair = Logic.NTable.NFlyweight.NRandomBox.RandomBox.Static.Instance.Container;
			}
		}
	}
}
