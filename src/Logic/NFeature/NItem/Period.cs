namespace Logic.NFeature.NItem
{
	using System;
	using Swift.Infra;
	using Swift.Infra.IO;

	/// <summary>
	/// Time limit of an item: either infinite, or a remaining term packed as DDHHMMSS decimal
	/// digits plus an end time.
	/// </summary>
	public class Period
	{
		private bool infinite = false; //무한 여부
		private int termDate; //기간
		private DateTime endTime; //끝나는 시각
		//계산편의를 위한 임시변수
		private int dayTermDate;
		private int hourTermDate;
		private int minuteTermDate;
		private int secondTermDate;
		//생성자
		public Period(AReader reader)
		{
			//이걸로 시간 생성
			this.Deserialize(reader);
		}

		public bool IsInfinite
		{
			get
			{
				return this.infinite;
			}
		}

		/// <summary>
		/// Not expired while infinite, while any term remains, or while server time is still before
		/// endTime.
		/// </summary>
		public bool IsExpire
		{
			get
			{
				//무한인지 아닌지 체크.
				if(this.infinite)
				{
					return false; //무한이면 false.
				}
				//남은 기간이 있으면 만료되지 않았다.
				if(0 < this.termDate)
				{
					return false;
				}
				//서버시간을 참조. 
				//서버 시간이 아직 종료시간이 지나지 않았다면 false
				if(Swift.Infra.Clock.Static.ServerTime.LocalTime() < this.endTime)
				{
					return false; //아직 안지났다면 만료되지 않았으므로 false
				}
				return true;
			}
		}

		public bool Ininite
		{
			get { return this.infinite; }
		}
		
		public int TermDate
		{
			get { return this.termDate; }
		}
		
		public DateTime EndTime
		{
			get { return this.endTime; }
		}

		public int TermDateDay
		{
			get { return this.dayTermDate; }
		}

		public int TermDateHour
		{
			get { return this.hourTermDate; }
		}

		public int TermDateMinute
		{
			get { return this.minuteTermDate; }
		}

		public int TermDateSecond
		{
			get { return this.secondTermDate; }
		}

		/// <summary>
		/// How many fields are read depends on the values: infinite stops after one bool, and a
		/// negative term stops before endTime.
		/// </summary>
		public void Deserialize(AReader reader)
		{
			#region Template
			const bool BOOL = true;
			bool __brv;
			#endregion
			__brv = reader.Read(out infinite); //무한인지 아닌지 체크하고
			Trace.Assert(BOOL == __brv);
			if(this.infinite)
			{
				return; //무한이면 그냥 리턴.
			}
			
			__brv = reader.Read(out termDate); //값 읽고
			Trace.Assert(BOOL == __brv);
			// Unpacks the term, e.g. 2031545 gives 2 days, 3 hours, 15 minutes and 45 seconds.
			dayTermDate = termDate / 1000000; //일이 몇일인지 계산.
			hourTermDate = (termDate - (dayTermDate * 1000000)) / 10000;
			minuteTermDate = (termDate - (dayTermDate * 1000000) - (hourTermDate * 10000)) / 100;
			secondTermDate = termDate - (dayTermDate * 1000000) - (hourTermDate * 10000) - (minuteTermDate * 100);

			// endTime is only present when the term is not negative, and otherwise keeps its
			// default value.
			if(0 > termDate) //0보다작으면 종료시간이 지났다는 뜻이므로 바로리턴시킴
			{
				return;
			}
			__brv = reader.Read(out endTime); //끝난시간 읽기.
			Trace.Assert(BOOL == __brv);
		}
	}
}
