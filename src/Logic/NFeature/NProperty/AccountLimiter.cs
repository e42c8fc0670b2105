/*
 * Keeps per-account limiter records, such as purchase limits and event cooldowns, grouped first by
 * type and then by table index. Deserialize rebuilds the whole structure from the reader, and
 * Insert adds or replaces a single record at run time. Both stamp each record's RunTime with the
 * current server time. When a record replaces one with the same type and index, the old record
 * stays reachable through the new record's next field, which forms a newest-first chain. Search
 * returns either one record or the whole index dictionary for a type, and returns null when
 * nothing matches.
 */
namespace Logic.NFeature.NProperty
{
    using 	System.Collections.Generic;
    using	Swift.Infra;
    using	Swift.Infra.IO;
    
    public class AccountLimiter
    {
		/// <summary>
		/// These numeric values are what Stock.type holds and what typeTree is keyed by.
		/// </summary>
		public enum EType
		{
			//purchaseLimit == 1 구매 횟수 제한
			purchaseLimit = 1,
			//dev링 이벤트 쿨타임.
			ringEvent = 2,
			ringEventItem = 3,
			burningCharacter = 4,
			welcomeReward = 5,
			eventDiceRun = 6,
			eventDiceCycleReward = 7,
			levelRewardBuyerLevel = 8,
			lastMaeSaengOpen = 9,
			playTimeEvent = 10,
			__MAX__ = 11,
		}
		public class Stock //관리할 객체를 index 로 관리한다.
		{
			public long		limiterNo;	// cool time no(index no)
			public int		type;		// 타입
			public int		index;  	// table index
			public System.DateTime dataTime; 	// type 의 시간
			public long		key;
			public int		value;
			public System.DateTime RunTime; //실행시간 
			public Stock	next;		// 같은 인덱스의 이전 항목
		};
		
		/// <summary>
		/// The outer key is the type as an int and the inner key is the table index; each inner
		/// value is the newest record for that pair.
		/// </summary>
		private Dictionary<int, Dictionary<int, Stock>>	typeTree = new Dictionary<int, Dictionary<int, Stock>>();
		
		public AccountLimiter()
		{
		}
		/// <summary>Devring 이벤트 기간을 나타냄.</summary>
		public int DevRingEventDays {get;set;}

		public void Clear()
		{
			this.typeTree.Clear();
		}

		#region Serialize and Deserialize module
		//먼저 썼던걸 읽어들일 수 있도록 만든것.
		public void Deserialize(AReader reader)
		{
			// Clearing first makes Deserialize a full replacement, not a merge.
			this.Clear();
			
			//템플릿 문구
			bool				bRet;
			
			//읽기.
			bRet = reader.Read(out int	nCount);
			//해당 갯수만큼 읽음.
			for(int i = 0; i < nCount; ++i)
			{
				//추가로 6개를 더 읽음.
				bRet = reader.Read(out long	limiterNo);
				bRet = reader.Read(out int	type);
				bRet = reader.Read(out int	index);
				
				bRet = reader.Read(out System.DateTime	dataTime);
				
				bRet = reader.Read(out long	key);
				bRet = reader.Read(out int	value);
				
				//해당키로 밸류 컨트레이너의 아이템이 남아있는지 확인
				if(!this.typeTree.TryGetValue(type, out var valueTree))
				{
					valueTree = new Dictionary<int, Stock>();
					this.typeTree.Add(type, valueTree);
				}
				
				// insert
				Stock	now = new Stock();

				//해당 클래스로 읽어들인 값을 저장.
				now.limiterNo	= limiterNo;
				now.type		= type;
				now.index		= index;
				now.dataTime	= dataTime;
				now.key			= key;
				now.value		= value;
                now.RunTime     = Swift.Infra.Clock.Static.ServerTime.LocalTime();
				
				#region 이전 항목 연결.
				Stock	find = null;
				// A later record with the same type and index becomes the head and links the
				// earlier one. For example, two records for index 5 leave valueTree[5] pointing at
				// the second record, whose next is the first.
				if(valueTree.TryGetValue(index, out find))
				{
					now.next = find;
					valueTree.Remove(index);
				}
				
				valueTree.Add(index, now);
				#endregion
			}
		}
		#endregion    
		
		#region 읽기

		public Stock Search(EType type, int index)
		{
			if( !this.typeTree.TryGetValue((int)type, out var	valueTree))
			{
				return null;
			}
			
			Stock	stock = null;
			if(!valueTree.TryGetValue(index, out stock))
			{
				return null;
			}
			
			return stock;
		}
		
		/// <summary>
		/// Returns the live inner dictionary, so any changes the caller makes affect this limiter.
		/// </summary>
		public Dictionary<int, Stock> Search(EType type)
		{
			if(!this.typeTree.TryGetValue((int)type, out var valueTree))
			{
				return null;
			}
			
			return valueTree;
		}
		#endregion
		
		#region 넣기
		public Stock Insert(EType type, int index, System.DateTime dateTime, long key, int value, long limiterNo)
		{
			// valueTree 읽어오기
			Dictionary<int, Stock>	valueTree = null;

			Stock find = null;
			// find stays null when the type or the index is new, so the new record then has no
			// next link.
			if( this.typeTree.TryGetValue((int)type, out valueTree))
			{
				//이미있던거면 지워버림
				if(valueTree.TryGetValue(index, out find))
				{
					valueTree.Remove(index);
				}
			}
			else
			{
				// 새로운 형식.
				valueTree = new Dictionary<int, Stock>();
				this.typeTree.Add((int)type, valueTree); //넣어줌
			}
			
			Stock result = new Stock();
			
			result.type			= (int)type;
			result.index		= index;

			result.dataTime		= dateTime;
			result.key			= key;
			result.value		= value;
			
			result.limiterNo	= limiterNo;
			
			result.next			= find;
            result.RunTime      = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			valueTree.Add(index, result);
			return	result;
		}
		
		#endregion
	}
}
