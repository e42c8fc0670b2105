using System;

namespace Logic.NTable.NDynamic
{
	public class CountLimit
	{
		public CountLimit()
		{
		}

		public class SubFlyweight
		{
			public SubFlyweight()
			{
			}

			/// <summary>
			/// Values are fixed numbers; keep them stable if they are stored or exchanged as
			/// integers.
			/// </summary>
			public enum EBuyer
			{
				Account = 0,
				Character = 1,
			}
			
			/// <summary>
			///  flyweight가 유만료 아템일 경우.
			///  [ forever ] : 최초 제공일 이후로 무조건 영원히 유효
			///  [ fiveDays ] : 최초 제공일 이후로 구입 가능한 무조건 5개. (판매상태값과 관계없이)
			/// </summary>
			public enum EEnableDuration
			{
				Forever = 0,
				FiveDays = 1,
			}

			/// <summary>
			///  flyweight가 유만료 아템일 경우.
			///  [forever] : 최초 제공일 이후로 무조건 영원히 유효
			///  [month] : 최초 제공 날짜 이후 30일. (월 단위)
			///  [days_26] : 최초 제공 날짜 이후 26일.
			///  [days_30] : 최초 제공 날짜 이후 30일.
			/// </summary>
			public enum EInitDuration
			{
				/// <summary>
				/// Forever is 0, so a limit left at its default value never resets.
				/// </summary>
				Forever = 0,
				Month = 1,
				Days_26 = 2,
				Days_30 = 3,
			}

			/// <summary>
			/// 아이템
			/// </summary>
			public int Index { get; set; }

			/// <summary>
			/// 최대구매개수
			/// </summary>
			public int Count { get; set; }

			/// <summary>
			/// 계정/캐릭터
			/// </summary>
			public EBuyer Buyer { get; set; }

			/// <summary>
			/// 유효기간
			/// </summary>
			public EInitDuration InitDuration { get; set; }

			/// <summary>
			/// 최초 제공 이후 유효기간
			/// </summary>
			public EEnableDuration EnableDuration { get; set; }

			/// <summary>
			/// 없음 플라이웨이트
			/// </summary>
			public bool IsNull { get { if( Index == 0 ) { return true; } return false; } }
		}
	}
}
