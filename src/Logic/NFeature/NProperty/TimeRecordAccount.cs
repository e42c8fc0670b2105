/*
 * Stores one timestamp and one integer subtype per account time-record kind, in an array indexed
 * directly by EType values. Deserialize calls Clear to reset every slot, then overwrites the slots
 * named in the stream. The named properties and SetTime read or write a single slot by kind. Until
 * Clear or Deserialize has run, every slot is null, so each getter returns null.
 */
using System;
using Swift.Infra;
using Swift.Infra.IO;

//--------------------------------------------

namespace Logic.NFeature.NProperty
{
	//--------------------------------------------
	public class TimeRecordAccount
	{
		/// <summary>
		/// One record slot. The meaning of subType depends on the kind, and Init resets it to 0
		/// with dateTime at DateTime.MinValue.
		/// </summary>
		public class Stock
		{
			public DateTime dateTime;
            public Int32 subType;
		}

		/// <summary>
		/// Values start at 1 and __MAX__ comes out at 25, so in the 25-slot array index 0 has no
		/// named kind. The byte read from the stream indexes the array directly, so these numbers
		/// must match the sender's. A new kind belongs just before __MAX__, which then grows the
		/// array with it.
		/// </summary>
		public enum EType
		{
			initDailyDuty = 1,
			gachaEquipFreeHour, 
			gachaArmorFreeHour,
			gachaAccFreeHour,
			AttendanceMonth,
			accessBan,			// double, 접속차단
			initGachaFree,		// enum BindGachaType로 형 변환
			chatBan,			// double, 채팅차단
			attendanceComebackUser,	// 1 , 복귀유저 이벤트
			comebackUser,	// 2 , 복귀유저 이벤트
			lastAttendanceCheckTime,    // 3 , 출석부 체크
            eventPackagePurchaseLimit,	// 구매 남은 개수 - EventPackagePurchaseLimitType으로 해석
            attendanceNewSemester,// int, 신학기 프로모션
			eventRoulette,
			buyMonthlyCharge,			// 내 정액제 시간
			receiveMonthlyCharge,	// 보상받기 누른 시간
            receivedFestivalReward, // 축제 보상을 받은 시간
			festivalDifferenceStart,	// 축제차별 시작
            ringEventStart,	// 반지mode축제 시작
            ringEventEnd, // 반지mode축제 마지막 날
			buyMonthlyBattle1,
			receiveMonthlyBattle1,
			buyMonthlyBattle2,
			receiveMonthlyBattle2,
			/// <summary>
			/// __MAX__ is a count, not a kind: it sizes the array and bounds the range check in
			/// Deserialize.
			/// </summary>
			__MAX__,
		}

		/// <summary>
		/// Slots start null; Clear fills every one of them, including index 0.
		/// </summary>
		private Stock[] initTime = new Stock[(Int32)EType.__MAX__];

		//--------------------------------------------

		public TimeRecordAccount()
		{			
		}
		
		//--------------------------------------------
		public Stock[] InitTime
		{ 
			// Returns the array itself, so callers can read or replace slots directly. This
			// includes initDailyDuty, eventPackagePurchaseLimit and ringEventEnd, which have no
			// named property here.
			get { return initTime; } 
			
		}

		public Stock GachaEquipFreeTime
		{
			get	        { return initTime[(Int32)EType.gachaEquipFreeHour]; }
			set         { initTime[(Int32)EType.gachaEquipFreeHour] = value; }
		}
		public Stock GachaArmorFreeTime
		{
			get         { return initTime[(Int32)EType.gachaArmorFreeHour]; }
			set         { initTime[(Int32)EType.gachaArmorFreeHour] = value; }
		}
		public Stock GachaAccFreeTime
		{
			get         { return initTime[(Int32)EType.gachaAccFreeHour]; }
			set         { initTime[(Int32)EType.gachaAccFreeHour] = value; }
		}

        //출석부 이벤트
        public Stock AttendanceMonth
        {
            get         { return initTime[(Int32)EType.AttendanceMonth]; }
            set         { initTime[(Int32)EType.AttendanceMonth] = value; }
        }
		public Stock AccessBan
		{
			get			{ return initTime[(Int32)EType.accessBan];}
			set			{ initTime[(Int32)EType.accessBan] = value; }
		}
		public Stock InitGachaFree
		{
			get			{ return initTime[(Int32)EType.initGachaFree]; }
			set			{ initTime[(Int32)EType.initGachaFree] = value; }
		}
		public Stock ChatBan
		{
			get 
			{
				Stock temp = initTime[(Int32)EType.chatBan];

				// This only leaves a breadcrumb and still returns null, so callers must handle a
				// null Stock before Clear or Deserialize has run.
				if(temp == null)
				{
					Trace.Breadcrumb("EType.chatBan is null");
				}
				return temp; 
			}
			set			{ initTime[(Int32)EType.chatBan] = value; }
		}

        // 복귀유저 이벤트
        public Stock AttendanceComebackUser
        {
            get         { return initTime[(Int32)EType.attendanceComebackUser]; }
            set         { initTime[(Int32)EType.attendanceComebackUser] = value; }
        }
        // 복귀유저 이벤트
        public Stock ComebackUser
        {
            get         { return initTime[(Int32)EType.comebackUser]; }
            set         { initTime[(Int32)EType.comebackUser] = value; }
        }

        //출석부 이벤트
        public Stock LastAttendanceCheckTime
        {
            get         { return initTime[(Int32)EType.lastAttendanceCheckTime]; }
            set         { initTime[(Int32)EType.lastAttendanceCheckTime] = value; }
        }
	    public Stock AttendanceNewSemester
        {
            get         { return initTime[(Int32)EType.attendanceNewSemester]; }
            set         { initTime[(Int32)EType.attendanceNewSemester] = value; }
        }

		// 행운의 반지뽑기 이벤트
		public Stock EventRoulette
		{
			get         { return initTime[(Int32)EType.eventRoulette]; }
			set         { initTime[(Int32)EType.eventRoulette] = value; }
		}
		// 정액제
		public Stock BuyMonthlyCharge
		{
			get			{ return initTime[(Int32)EType.buyMonthlyCharge]; }
			set			{ initTime[(Int32)EType.buyMonthlyCharge] = value; }
		}
		public Stock ReceiveMonthlyCharge
		{
			get			{ return initTime[(Int32)EType.receiveMonthlyCharge]; }
			set			{ initTime[(Int32)EType.receiveMonthlyCharge] = value; }
		}
        // 축제차별 이벤트 - 보상 받음
        public Stock ReceivedFestivalReward
        {
            get         { return initTime[(Int32)EType.receivedFestivalReward]; }
            set         { initTime[(Int32)EType.receivedFestivalReward] = value; }
        }
		public Stock FestivalDifferenceStart
		{
			get         { return initTime[(Int32)EType.festivalDifferenceStart]; }
			set         { initTime[(Int32)EType.festivalDifferenceStart] = value; }
		}
        public Stock RingEventStart
        {
            get         { return initTime[(Int32)EType.ringEventStart]; }
            set         { initTime[(Int32)EType.ringEventStart] = value; }
        }

		public Stock BuyMonthlyBattle1
		{
			get			{ return initTime[(Int32)EType.buyMonthlyBattle1]; }
			set			{ initTime[(Int32)EType.buyMonthlyBattle1] = value; }
		}
		public Stock ReceiveMonthlyBattle1
		{
			get			{ return initTime[(Int32)EType.receiveMonthlyBattle1]; }
			set			{ initTime[(Int32)EType.receiveMonthlyBattle1] = value; }
		}
		public Stock BuyMonthlyBattle2
		{
			get			{ return initTime[(Int32)EType.buyMonthlyBattle2]; }
			set			{ initTime[(Int32)EType.buyMonthlyBattle2] = value; }
		}
		public Stock ReceiveMonthlyBattle2
		{
			get			{ return initTime[(Int32)EType.receiveMonthlyBattle2]; }
			set			{ initTime[(Int32)EType.receiveMonthlyBattle2] = value; }
		}
			
		//--------------------------------------------

		public void Close()
		{			
		}
		
		/// Server to Client
		public void Deserialize(AReader reader)
		{
			Boolean result = true;
			
			// Resetting first means any kind absent from this stream reads as DateTime.MinValue
			// with subType 0 instead of keeping an earlier value.
			Clear();
						
			// Account(parent)
			byte count;
			// The record count is one byte, so at most 255 records arrive per stream.
			result = reader.Read(out count);
			Trace.Assert(true == result);

			for( byte i = 0 ; i < count ; ++i)
			{
				// All three fields are read before the range check, so skipping a bad record still
				// leaves the reader at the start of the next one.
				byte type;
				result = reader.Read(out type);

				DateTime dateTime;		
				result = reader.Read(out dateTime);
					
				int subType;
				result = reader.Read(out subType);
				Trace.Assert(true == result);
					
				// 팻치때문에 체크필요
				if(type >= (Byte)EType.__MAX__)
				{
					// Example: type 24 (receiveMonthlyBattle2) is stored, while type 25 or higher
					// is reported here and skipped.
					Trace.Fail("Wrong TimeRecordType : "+ type);
					continue;
				}
				
				if(initTime[type] == null)
				{
					initTime[type] = new Stock();
				}
									
				// Existing Stock objects are updated in place, so references taken earlier from
				// the properties see the new values.
				initTime[type].dateTime = dateTime;		
				initTime[type].subType = subType;		
			}	
		}
		
		public void Clear()
		{
			// Converting __MAX__ gives 25, so the loop covers indices 0 through 24.
			Int32 count = Convert.ToInt32(EType.__MAX__);
			for(Int32 i = 0 ; i < count ; ++i)
			{
				// Existing Stock objects are reset in place rather than replaced, so references
				// held elsewhere see the reset.
				if ( initTime[i] != null)
				{
					this.Init((EType)i);
				}
				else
				{
					// A new Stock already has subType 0. dateTime is set explicitly to MinValue,
					// matching what Init writes.
					initTime[i] = new Stock();
					initTime[i].dateTime = DateTime.MinValue;
				}
			}
		}

		/// <summary>
		/// Resets one kind's slot to DateTime.MinValue and subType 0. A null slot is left null,
		/// which is why Clear creates those slots itself.
		/// </summary>
		public void Init(EType type)
		{
			Stock stock = initTime[(Int32)type];

			if(stock != null)
			{
				stock.dateTime = DateTime.MinValue;
				stock.subType = 0;
			}
		}

		/// <summary>
		/// Writes only dateTime and keeps subType. The slot must already exist, after Clear or
		/// Deserialize, since a null slot here throws NullReferenceException.
		/// </summary>
		public void SetTime( EType type, DateTime time)
        {
			initTime[(Int32)type].dateTime = time;
        }
	}
}
