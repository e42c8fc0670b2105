/*
 * Holds one guild's state as seen by the client: base info, members, join requests, notices,
 * attendance, buffs and banquets, each in its own dictionary keyed by a number. Deserialize fills
 * it from a binary reader in a fixed order. The later parts look up members in guilderTree to
 * attach their CharacterView, so members must be read before banquets, attendance and notices. The
 * public part readers can also be called alone to refresh one dictionary, and Serialize writes a
 * much smaller XML view. The nested classes are the records kept in those dictionaries, plus guild
 * search results and guardian entries.
 */
namespace Logic.NFeature
{
	//===================================================================
	// 길드
	//===================================================================
	public class Guild
	{
		/// <summary>
		/// The three banquet properties return only what DeserializeBase read; SetBanquet and
		/// DeserializeGuildBanquet fill banquetTree and never touch these values.
		/// </summary>
		public System.DateTime BanquetEndTime
		{
			get { return banquetEndTime; }
		}
		public ulong BanquetHostCharNo
		{
			get { return banquetHostCharNo; }
		}
		public string BanquetHostName
		{
			get { return banquetHostName; }
		}


		/// <summary>
		/// Notice state starts at NotRead, so the first non-empty notice read moves it to
		/// FirstRead; IsReadAttendance stays false until DeserializeGuildAttendance finishes.
		/// </summary>
		public Guild()
		{
			ReadNoticeType = Notice.ReadNoticeType.NotRead;
			IsCheckNotConnectLeader = false;
			IsReadAttendance = false;
		}

		//Guilder
		public System.Collections.Generic.Dictionary<ulong, Guilder>		
			GuilderTree
		{
			get { return guilderTree; }
		}
		/// <summary>
		/// Members keyed by character number. DeserializeGuilder adds to it without clearing it
		/// first, so a full Deserialize expects a fresh Guild: a repeated character number makes
		/// Dictionary.Add throw.
		/// </summary>
		private System.Collections.Generic.Dictionary<ulong, Guilder> guilderTree 
			= new System.Collections.Generic.Dictionary<ulong, Guilder>();
		
		//Joiner
		public System.Collections.Generic.Dictionary<ulong, Joiner>			
			JoinTree
		{
			get { return joinTree; }
		}
		/// <summary>
		/// Pending join requests keyed by character number, cleared and rebuilt by each
		/// DeserializeJoinTree.
		/// </summary>
		private System.Collections.Generic.Dictionary<ulong, Joiner> joinTree 
			= new System.Collections.Generic.Dictionary<ulong, Joiner>();

		public System.Collections.Generic.Dictionary<long, Notice>
			NoticeTree
		{
			get { return notice; }
		}
		/// <summary>
		/// Notices keyed by notice number. DeserializeGuildNotice only adds numbers not yet
		/// present, so entries pile up across reads and an existing entry is never replaced.
		/// </summary>
		private System.Collections.Generic.Dictionary<long, Notice> notice
			= new System.Collections.Generic.Dictionary<long, Notice>();


		public System.Collections.Generic.Dictionary<ulong, AttendacneGuilder>
			AttendacneGuilderTree
		{
			get { return attendanceGuilder; }
		}
		/// <summary>
		/// Keyed by the attendance record number read from the stream, not by character number; the
		/// character number is kept only inside each value.
		/// </summary>
		private System.Collections.Generic.Dictionary<ulong, AttendacneGuilder> attendanceGuilder 
			= new System.Collections.Generic.Dictionary<ulong, AttendacneGuilder>();


		public System.Collections.Generic.Dictionary<ulong, CharacterView>	JoinCharacterInfoTree
		{
			get { return joinCharacterInfoTree; }
		}
		/// <summary>
		/// Cached applicant views keyed by character number. DeserializeJoinTree attaches them to
		/// the new joiners, then trims the cache to the applicants that still have a view.
		/// </summary>
		private System.Collections.Generic.Dictionary<ulong, CharacterView>	joinCharacterInfoTree
			= new System.Collections.Generic.Dictionary<ulong, CharacterView>();


		public System.Collections.Generic.Dictionary<int, GuildBuff>		BuffTree
		{
			get { return buffTree; }
		}
		/// <summary>
		/// Keyed by the buff table index, so the stream must not repeat an index or Add throws.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, GuildBuff> buffTree 
			= new System.Collections.Generic.Dictionary<int, GuildBuff>();

		public System.Collections.Generic.Dictionary<long, GuildBanquet>	BanquetTree
		{ 
			get { return banquetTree; }
		}
		/// <summary>
		/// Keyed by banquet number; both SetBanquet and DeserializeGuildBanquet use Add, so a
		/// repeated number throws.
		/// </summary>
		private System.Collections.Generic.Dictionary<long, GuildBanquet> banquetTree
			= new System.Collections.Generic.Dictionary<long, GuildBanquet>();

		//Property
		public ulong				GuildNo     { get { return guildNo; } }
		public string				GuildName   { get { return guildName; } }
		
		/// <summary>
		/// DeserializeGuildNotice moves this from NotRead to FirstRead when a read returns notices,
		/// and from FirstRead to ReadFinish when a later read returns none; nothing in this class
		/// moves it back.
		/// </summary>
		public Notice.ReadNoticeType  ReadNoticeType { get; set; }

		public bool					IsCheckNotConnectLeader { get; set; }
		public bool					IsReadAttendance		{ get; set; }
		/// <summary>
		/// A counter that only AddSortFrame increases; nothing in this class reads it.
		/// </summary>
		public int					SortFrame
		{
			get { return sortFrame; }
		}
		public void				AddSortFrame()
		{
			sortFrame++;
		}

		/// <summary>
		/// DeserializeGuildBanquet also writes this field at its end, so whichever runs last wins.
		/// </summary>
		public void SetBanquetMaxCount(int creatMaxBanquetCount)
		{
			this.creatMaxBanquetCount = creatMaxBanquetCount;
		}

		/// <summary>
		/// Builds one banquet record and attaches the host's view when the host is a current
		/// member. The long host number is cast to ulong for the guilderTree lookup. A host who is
		/// not a member leaves viewData null.
		/// </summary>
		public void SetBanquet(long banquetNo, long hostCharNo, System.DateTime registTime, System.DateTime endTime, System.DateTime resetTime, string hostName)
		{
			GuildBanquet banquetInfo = new GuildBanquet(banquetNo, hostCharNo, registTime, endTime, resetTime);

			Guilder guilder = null;
			guilderTree.TryGetValue((ulong)hostCharNo, out guilder);
			if (guilder != null)
			{
				banquetInfo.viewData = guilder.viewData;
			}
			
			banquetTree.Add(banquetNo, banquetInfo);
		}

		/// <summary>
		/// Writes only the guild number, the name, one GuilderTree element per member (number and
		/// grade as int) and one JoinTree element per applicant. Notices, buffs, banquets and
		/// attendance are not written.
		/// </summary>
		public void				Serialize(System.Xml.XmlWriter xmlWriter)
		{
			using (var formatter = new Logic.XmlFormatter(xmlWriter, this))
			{
				formatter.Write("guild_no", guildNo);
				formatter.Write("name", guildName);

				foreach (var guilderKeyValue in guilderTree)
				{
					using (var formatterGuilder = new Logic.XmlFormatter(xmlWriter, "GuilderTree"))
					{
						formatterGuilder.Write("char_no", guilderKeyValue.Value.charNo);
						formatterGuilder.Write("grade", (int)guilderKeyValue.Value.grade);
					}
				}

				foreach (var joinKeyValue in joinTree)
				{
					using (var formatterJoiner = new Logic.XmlFormatter(xmlWriter, "JoinTree"))
					{
						formatterJoiner.Write("char_no", joinKeyValue.Value.charNo);
					}
				}
			}
		}
		/// <summary>
		/// The order must match the stream. Members come second because the banquet, attendance and
		/// notice readers copy views out of guilderTree, which would still be empty if they ran
		/// first.
		/// </summary>
		public void				Deserialize(Swift.Infra.IO.AReader reader)
		{
			DeserializeBase(reader);			
			DeserializeGuilder(reader);			
			DeserializeGuildBuff(reader);
			DeserializeGuildBanquet(reader);
			DeserializeGuildAttendance(reader);
			DeserializeGuildNotice(reader);
		}

		public class GradeAuthority
		{
			public GradeAuthority() {}
			public enum EGradeAuthority
			{
				JoinApprove				= 0, // 가입 신청 처리
				ChangeJoinCondition		= 1, // 길드 가입 조건 변경
				CompulsoryLeave			= 2, // 강제 탈퇴
				DeleteNoticeBoardText	= 3, // 공지사항 게시판글 삭제
				OpenGuildParty			= 4, // 길드파티 개최
				WritePromotionalArticle = 5, // 홍보글 작성
			}
		}

		/// <summary>
		/// Reads the header fields in the exact order the stream holds them. The GuildReform flag
		/// decides whether the join setting arrives as an int join type or as the older bool.
		/// Whichever field is not read keeps its default, 0 or false, when copied below.
		/// </summary>
		private void				DeserializeBase(Swift.Infra.IO.AReader reader)
		{
			bool success;

			//길드개편 분기점
			var enableGuildReformVersion 
				= NConfig.NContents.Static.Instance.Container.IsEnableVersion(
				NConfig.NContents.Container.EType.GuildReform);

			//길드 기본 정보
			ulong				guildNo		= 0;
			string				guildName	= string.Empty;
			short				levelIndex	= short.MaxValue;

			int					guildExp	= 0;
			int					guildPoint	= 0;
			int					guildMark	= 0;
			string				guildDesc	= string.Empty;

			//길드개편 체크
			int					guildJoinType	= 0;
			//old
			bool				guildJoinable	= false;

			int					guildJoinLevel	= 0;
			System.DateTime		banquetEndTime	= new System.DateTime();
			ulong				banquetHostCharNo = 0;
			string				banquetHostName = string.Empty;
			int					guardianLevel	= 0;
			int					guardianExp		= 0;
            int                 guilderMaxCount = 0;

            success = reader.Read(out guildNo);
			success = reader.Read(out guildName);
			success = reader.Read(out levelIndex);
			success = reader.Read(out guildExp);
			success = reader.Read(out guildPoint);
			success = reader.Read(out guildMark);
			success = reader.Read(out guildDesc);
			
			//길드개편 분기점
			if(enableGuildReformVersion)
			{
				success = reader.Read(out guildJoinType);
			}
			else
			{
				success = reader.Read(out guildJoinable);
			}
			
			success = reader.Read(out guildJoinLevel);
			success = reader.Read(out banquetEndTime);
			success = reader.Read(out banquetHostCharNo);
			success = reader.Read(out banquetHostName);
			success = reader.Read(out guardianLevel);
			success = reader.Read(out guardianExp);
            success = reader.Read(out guilderMaxCount);

            // Each read overwrites success, so this assert sees the result of the guilderMaxCount
            // read.
            Swift.Infra.Trace.Assert(success);
			this.guildNo				= guildNo;
			this.guildName				= guildName;
			// The raw level index is not kept; guildLevel stores the table entry that SearchIndex
			// returns for it.
			this.guildLevel				= Logic.NTable.NFlyweight.NGuild.Level.Static.Instance.Container.SearchIndex(levelIndex);
			this.guildExp				= guildExp;
			this.guildPoint				= guildPoint;
			this.guildMark				= guildMark;
			this.guildDesc				= guildDesc;
			//길드개편 분기점
			this.guildJoinType			= guildJoinType;
			this.guildJoinable			= guildJoinable;

			this.guildJoinLevel			= guildJoinLevel;
			this.banquetEndTime			= banquetEndTime;
			this.banquetHostCharNo		= banquetHostCharNo;
			this.banquetHostName		= banquetHostName;
			this.guardianLevel			= guardianLevel;
			this.guardianExp			= guardianExp;
            this.guilderMaxCount        = guilderMaxCount;
        }
		/// <summary>
		/// Reads two lists. The first has every member with grade, points and three times; the
		/// second has only the online members, each a character number followed by a CharacterView.
		/// The second list only updates members from the first list: it sets their view and marks
		/// them online. So the online list must name only characters that are already in the first
		/// list.
		/// </summary>
		private void				DeserializeGuilder(Swift.Infra.IO.AReader reader)
		{
			bool success;
			uint count;

			//길드원 정보 읽기 시작
			success = reader.Read(out count);
			Swift.Infra.Trace.Assert(success);

			for (uint i = 0; i < count; ++i)
			{
				ulong				charNo		= 0;
				int					grade		= 0;
				int					point		= 0;
				System.DateTime		joinTime	= new System.DateTime();
				System.DateTime		loginTime	= new System.DateTime();
                System.DateTime     updatePointTime = new System.DateTime();

                success = reader.Read(out charNo);
				success = reader.Read(out grade);
				success = reader.Read(out point);
				success = reader.Read(out joinTime);
				success = reader.Read(out loginTime);
                success = reader.Read(out updatePointTime);

                // The grade arrives as an int and the Guilder constructor casts it to EGrade
                // without a range check.
                Guilder guilder = new Guilder(charNo, grade, point, joinTime, loginTime, updatePointTime);
				guilderTree.Add(charNo, guilder);
			}

			Swift.Infra.Trace.Assert(success);

			success = reader.Read(out count);
			for (uint i = 0; i < count; ++i)
			{
				ulong charNo = 0;
				success = reader.Read(out charNo);

				Guilder guilder = null;
				GuilderTree.TryGetValue(charNo, out guilder);
				Swift.Infra.Trace.Assert(null != guilder);

				// CharacterView reads its own fields from the same reader, so its data sits in the
				// stream between one online character number and the next.
				guilder.viewData	= new CharacterView(reader);
				guilder.online		= true;
			}
			
			Swift.Infra.Trace.Assert(success);
		}
		/// <summary>
		/// Replaces the applicant list and reuses cached views. Example: the cache holds views for
		/// A and B, and the stream lists A and C. Then A gets its view, C gets a null view, and
		/// afterwards the cache holds only A.
		/// </summary>
		public void				DeserializeJoinTree(Swift.Infra.IO.AReader reader)
		{
			joinTree.Clear();

			bool success;
			uint count;
			success = reader.Read(out count);
			Swift.Infra.Trace.Assert(success);

			for (uint i = 0; i < count; ++i)
			{
				ulong				charNo		= 0;
				System.DateTime		requestTime	= new System.DateTime();

				success = reader.Read(out charNo);
				success = reader.Read(out requestTime);

				Joiner joiner = new Joiner(charNo, requestTime);
				joinTree.Add(charNo, joiner);

				// When the applicant has no cached view, TryGetValue writes null into viewData.
				joinCharacterInfoTree.TryGetValue(charNo, out joiner.viewData);
			}

			// The cache is rebuilt from the joiners that got a view, so entries for characters no
			// longer applying are dropped.
			joinCharacterInfoTree.Clear();
			foreach(System.Collections.Generic.KeyValuePair<ulong, Joiner> joiner in JoinTree)
			{
				Joiner joinData = joiner.Value;
				if(joinData.viewData != null)
				{
					joinCharacterInfoTree.Add(joinData.charNo, joinData.viewData);
				}
			}
			
			Swift.Infra.Trace.Assert(success);
		}

		/// <summary>
		/// Stream layout: used buff points, a count, then for each buff its register time followed
		/// by its table index, and last the daily use limit. The buff list is cleared first, but
		/// useBuffPoint and canUseBuffCountForDay are overwritten, not reset.
		/// </summary>
		public void				DeserializeGuildBuff(Swift.Infra.IO.AReader reader)
		{
			buffTree.Clear();

			bool success;
			uint count;
			int getUseBuffPoint = 0;

			success = reader.Read(out getUseBuffPoint);
			useBuffPoint = getUseBuffPoint;

			success = reader.Read(out count);

			for(uint i=0; i < count; ++i)
			{				
				System.DateTime registTime;
				int guildBuffIndex;

				success = reader.Read(out registTime); 
				success = reader.Read(out guildBuffIndex); 

				// The stored entry is the buff table row for this index, not the raw index.
				Logic.NTable.NFlyweight.NGuild.Buff.Flyweight guildBuff = Logic.NTable.NFlyweight.NGuild.Buff.Static.Instance.Container.SearchIndex(guildBuffIndex);

				GuildBuff buffInfo = new GuildBuff(registTime, guildBuff);
				buffTree.Add(guildBuffIndex, buffInfo);
			}

			//하루 버프 사용 횟수
			int maxBuffCountForDay;
			success = reader.Read(out maxBuffCountForDay);
			canUseBuffCountForDay = maxBuffCountForDay;
		}

		/// <summary>
		/// Stream layout: a count, then for each banquet the host number, the banquet number and
		/// three times, and last the creation limit. The host number comes before the banquet
		/// number here, while the constructor takes them the other way round.
		/// </summary>
		public void DeserializeGuildBanquet(Swift.Infra.IO.AReader reader)
		{
			banquetTree.Clear();

			bool success;
			uint count;
			success = reader.Read(out count);

			for (uint i = 0; i < count; ++i)
			{
				long banquetNo;
				long charNo;
				System.DateTime registTime;
				System.DateTime endTime;
				System.DateTime resetRegistTime;

				success = reader.Read(out charNo);
				success = reader.Read(out banquetNo);
				success = reader.Read(out registTime);
				success = reader.Read(out endTime);
				success = reader.Read(out resetRegistTime);

				GuildBanquet guildBanquetInfo = new GuildBanquet(banquetNo, charNo, registTime, endTime, resetRegistTime);
				Guilder guilder = null;
				// The host number is cast to ulong to match guilderTree keys; a host who is not a
				// member leaves viewData null.
				guilderTree.TryGetValue((ulong)charNo, out guilder);
				if(guilder != null)
				{
					guildBanquetInfo.viewData = guilder.viewData;
				}

				banquetTree.Add(banquetNo, guildBanquetInfo);
			}

			int maxBanquetCreateCount;
			success = reader.Read(out maxBanquetCreateCount);
			creatMaxBanquetCount = maxBanquetCreateCount;
		}

		/// <summary>
		/// Merges notices and advances ReadNoticeType. Example: from NotRead, a count of 3 sets
		/// FirstRead and adds three notices. A later count of 0 then sets ReadFinish and returns at
		/// once. A count of 0 while still NotRead changes nothing and adds nothing.
		/// </summary>
		public void				DeserializeGuildNotice(Swift.Infra.IO.AReader reader)
		{
			bool success;
			uint count;

            success = reader.Read(out count);

            if (count == 0 && ReadNoticeType == Notice.ReadNoticeType.FirstRead)
            {
                ReadNoticeType = Notice.ReadNoticeType.ReadFinish;
                return;
            }

            if (0 < count && ReadNoticeType == Notice.ReadNoticeType.NotRead)
            {
                ReadNoticeType = Notice.ReadNoticeType.FirstRead;
            }

            System.Collections.Generic.List<Notice> readNoticeList = new System.Collections.Generic.List<Notice>();
			for (uint i=0; i < count; ++i)
			{
				long			noticeNo	= 0;
				ulong			charNo		= 0;
				System.DateTime writeTime	= new System.DateTime();
				string			informText	= string.Empty;

				success = reader.Read(out noticeNo);
				success = reader.Read(out charNo);
				success = reader.Read(out writeTime);	
				success = reader.Read(out informText);
				Swift.Infra.Trace.Assert(success);

				Notice noticeData = new Notice(noticeNo, charNo, writeTime, informText);

				Guilder guilder = null;
				guilderTree.TryGetValue(charNo, out guilder);
				if(guilder != null)
				{
					noticeData.viewData = guilder.viewData;
				}

				// A notice number already stored is skipped, so the first version read is kept.
				Notice findNotice = null;
				notice.TryGetValue(noticeNo, out findNotice);
				if (null == findNotice)
				{
					notice.Add(noticeNo, noticeData);
				}
			}
		}

		/// <summary>
		/// Stream layout: a count, then for each entry the character number, the record number, the
		/// attendance time and the reward flag. The list is cleared only after the count is read.
		/// IsReadAttendance becomes true even when the count is 0.
		/// </summary>
		public void			DeserializeGuildAttendance(Swift.Infra.IO.AReader reader)
		{
			bool success;
			uint count;
			success = reader.Read(out count);
			Swift.Infra.Trace.Assert(success);

			attendanceGuilder.Clear();

			for(uint i=0; i<count; ++i)
			{
				ulong			no				= 0;
				ulong			charNo			= 0;
				System.DateTime attendanceTime	= new System.DateTime();
				bool			isGetReward		= false;

				success = reader.Read(out charNo);
				success = reader.Read(out no);
				success = reader.Read(out attendanceTime);
				success = reader.Read(out isGetReward);
				Swift.Infra.Trace.Assert(success);

				AttendacneGuilder attendacneGuilder = new AttendacneGuilder(no, charNo, attendanceTime, isGetReward);

				Guilder guilder = null;
				guilderTree.TryGetValue(charNo, out guilder);
				if (guilder != null)
				{
					attendacneGuilder.viewData = guilder.viewData;
				}

				attendanceGuilder.Add(no, attendacneGuilder);
			}

			IsReadAttendance = true;
		}
		/// <summary>
		/// The level table entry chosen in DeserializeBase.
		/// </summary>
		public Logic.NTable.NFlyweight.NGuild.Level.Flyweight		guildLevel = null;

		public ulong				guildNo = 0;
		public string				guildName;
		public int					guildExp = 0;
		public int					guildPoint = 0;	
		public int					guildMark = 0;//5.31 [길드개편] 길드 깃발 - 길드 마크로 이름 변경
		public string				guildDesc;

		//길드개편 변경
		public int					guildJoinType = 0;
		//old
		public bool				guildJoinable = false; 

		public int					guildJoinLevel = 0;
		public System.DateTime		banquetEndTime = new System.DateTime();
		public ulong				banquetHostCharNo = 0;
		public string				banquetHostName;
		public int					guardianLevel = 0;
		public int					guardianExp = 0;

		private int					sortFrame = 0;

		public int useBuffPoint = 0; //사용한 버프 포인트
        public int guilderMaxCount = 0;//5.31 [길드개편] 길드원최대수는 DB에서 받아서 셋팅
		public int creatMaxBanquetCount = 0; //i.53032 [길드개편] 길드 잔치 생성 가능 횟수
		public int canUseBuffCountForDay = 0; //i.53062 하루 버프 최대 사용횟수.


		//5.10 [길드개편] 길드 버프 정보 목록 클래스 (즉시버프에만 사용)
		public class GuildBuff
		{
			public System.DateTime registTime = new System.DateTime();
			public Logic.NTable.NFlyweight.NGuild.Buff.Flyweight guildBuff = null;
			public int useCount = 0;
			public System.DateTime useTime = new System.DateTime();

			public GuildBuff(System.DateTime registTime, Logic.NTable.NFlyweight.NGuild.Buff.Flyweight guildBuff)
			{
				this.registTime = registTime;
				this.guildBuff = guildBuff;
			}
		}

		//i.53064 잔치진행 목록.
		public class GuildBanquet
		{
			public long banqueNo;                     //잔치 번호
			public System.DateTime registTime;        //생성 시간
			public System.DateTime endTime;           //종료 시간
			public System.DateTime resetTime;         //잔치 초기화 시간
			public long charNo;                       //잔치 생성자 ID
			public CharacterView viewData = null;     //잔치 생성자 정보

			/// <summary>
			/// viewData starts null; SetBanquet and DeserializeGuildBanquet fill it from
			/// guilderTree when the host is a member.
			/// </summary>
			public GuildBanquet(long banqueNo, long charNo, System.DateTime registTime, System.DateTime endTime, System.DateTime resetTime)
			{
				this.banqueNo = banqueNo;
				this.charNo = charNo;
				this.registTime = registTime;
				this.endTime = endTime;
				this.resetTime = resetTime;
				this.viewData = null;
			}
		}

		//길드원 정보		
		public class Guilder
		{
			///<summary> 직급 </summary>
			public enum EGrade
			{
				/// <summary>
				/// These numbers are the grade values in the stream, so sorting by the raw value
				/// puts normal (1) before subleader (2).
				/// </summary>
				leader = 0,
				normal = 1,
				subleader = 2,
				///<summary> 승인되지 않은 길드원: 목록 맨 뒤 </summary>
				IsNoRecognize = 3
			}

			public ulong			charNo			= 0;
			public EGrade			grade			= 0;
			public CharacterView	viewData		= null;
			public bool				online			= false;
			public int				point			= 0;
			///<summary> 5.31 [길드개편] 출석포인트 갱신 시간 </summary>
			public System.DateTime		UpdatePointTime	= new System.DateTime();
			public System.DateTime		joinTime		= new System.DateTime(); //길드원수 정리시 필요
			public System.DateTime		loginTime		= new System.DateTime();
			public int					rank			= 0; //3.35. [길드개편] 기여도 랭킹

            /// <summary>
            /// The view and online flag start empty; DeserializeGuilder sets both only for
            /// characters in its online list.
            /// </summary>
            public Guilder(ulong charNo, int grade, int point, System.DateTime joinTime, System.DateTime loginTime, System.DateTime updatePointTime)
			{
				this.charNo		= charNo;
				this.grade		= (EGrade)grade;
				this.viewData	= null;
				this.online		= false;
				this.point		= point;
				this.joinTime	= joinTime;
				this.loginTime	= loginTime;
				this.UpdatePointTime = updatePointTime;
			}
		}

		//가입 신청자 정보
		public class Joiner
		{
			public ulong			charNo		= 0;
			public System.DateTime	requestTime	= new System.DateTime();
			public CharacterView	viewData	= null;

			public Joiner(ulong charNo, System.DateTime requestTime)
			{
				this.charNo		= charNo;
				this.requestTime	= requestTime;
			}
		}

		//길드 공지사항
		public class Notice
		{
			/// <summary> 공지사항을 읽은 상태의 값들</summary>
			public enum ReadNoticeType
			{
				/// <summary> 공지사항을 읽은 적이 없는 상태</summary>
				NotRead = 0,
				/// <summary> Server로 부터 공지사항을 읽은 상태</summary>
				FirstRead = 1,
				/// <summary> 완성된 길드 공지 </summary>
				ReadFinish = 2,
			}

			public long				noticeNo	= 0;
			public ulong			charNo		= 0;
			public System.DateTime	writeTime	= new System.DateTime();
			public CharacterView	viewData	= null;
			public string			notice		= null;

			/// <summary>
			/// The createTime argument is stored as writeTime.
			/// </summary>
			public Notice(long noticeNo, ulong charNo, System.DateTime createTime, string notice)
			{
				this.noticeNo	= noticeNo;
				this.charNo		= charNo;
				this.writeTime	= createTime;
				this.notice		= notice;
			}
		}

		//출석 신청자 정보
		public class AttendacneGuilder
		{
			public ulong			attendanceNo		= 0;
			public ulong			charNo				= 0;
			public System.DateTime	attendanceTime		= new System.DateTime();
			public bool				isGetReward			= false;
			public CharacterView	viewData			= null;

			public AttendacneGuilder(ulong attendanceNo, ulong charNo, System.DateTime attendanceTime, bool isGetReward)
			{
				this.attendanceNo = attendanceNo;
				this.charNo = charNo;
				this.attendanceTime = attendanceTime;
				this.isGetReward = isGetReward;
			}
		}

		//길드원 정보 조회용
		public class CharacterView
		{
			/// <summary>
			/// Reads name, job index, job level index, logout time, world index and elite ticket
			/// count in that order. Job and level become table entries: the job comes from the job
			/// table, and the level from that job's LevelTree. The moment of construction is stored
			/// as lastUpdateTime.
			/// </summary>
			public CharacterView(Swift.Infra.IO.AReader reader)
			{
				bool success;

				string							charName			= string.Empty;
				ushort							jobIndex			= 0;
				ushort							jobLevelIndex		= 0;
				System.DateTime					logoutTime			= new System.DateTime();

				int								worldIndex			= 0;
				int eliteTicketCount = 0;

				success = reader.Read(out charName);
				success = reader.Read(out jobIndex);
				success = reader.Read(out jobLevelIndex);
				success = reader.Read(out logoutTime);
				success = reader.Read(out worldIndex);
				success = reader.Read(out eliteTicketCount);
				Swift.Infra.Trace.Assert(success);
				
				this.charName		= charName;
				this.logoutTime		= logoutTime;
				this.worldIndex		= worldIndex;
				this.eliteTicketCount = eliteTicketCount;
				//5.5 단항목에서 가져오는 코드로 Swift 변경
				this.job			= Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jobIndex);
				// If the job has no entry for this level index, TryGetValue leaves level null.
				this.job.LevelTree.TryGetValue(jobLevelIndex, out this.level);

				// lastUpdateTime is the server clock's local time when the view was built, not a
				// value from the stream.
				this.lastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			}
			public string									charName = null;
			public Logic.NTable.NFlyweight.NCharacter.Job.Flyweight job = null;
			public Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight level = null;
			public System.DateTime							logoutTime = new System.DateTime();
			public int worldIndex = 0;
			public int eliteTicketCount = 0;
			public System.DateTime							lastUpdateTime;
		};

		//길드 가입 검색 리스트 - 갯수만큼만 Notify로 받아 관리
		public class SearchInfo
		{
			/// <summary>
			/// Reads nine fields in a fixed order. The fifth is always read as an int and stored in
			/// one of two places, depending on the GuildReform flag.
			/// </summary>
			public SearchInfo(Swift.Infra.IO.AReader reader)
			{
				bool success;

				ulong guildNo				= 0;
				string guildName			= string.Empty;
				int guildLevel				= 0;
				int guildMark				= 0;
				int guildJoinable			= 0;
				int guildJoinLevel			= 0;
				ulong guildLeaderCharNo		= 0;
				int guildGuilderCount		= 0;
				int guildJoinType			= 0;
				int guildMaxGuilderCount	= 0;

				//길드개편 분기점
				var enableGuildReformVersion 
					= NConfig.NContents.Static.Instance.Container.IsEnableVersion(
					NConfig.NContents.Container.EType.GuildReform);

				success = reader.Read(out guildNo);
				success = reader.Read(out guildName);
				success = reader.Read(out guildLevel);
				success = reader.Read(out guildMark);
				success = reader.Read(out guildJoinable);
				success = reader.Read(out guildJoinLevel);
				success = reader.Read(out guildLeaderCharNo);
				success = reader.Read(out guildGuilderCount);
				success = reader.Read(out guildMaxGuilderCount);
				Swift.Infra.Trace.Assert(success);

				this.guildNo				= guildNo;
				this.guildName				= guildName;
				this.guildLevel				= Logic.NTable.NFlyweight.NGuild.Level.Static.Instance.Container.SearchIndex(guildLevel);
				this.guildMark				= guildMark;
				
				//길드개편 분기점
				if(enableGuildReformVersion)
				{
					// Example: a value of 2 becomes guildJoinType 2 when the flag is on; when it
					// is off, it becomes guildJoinable true, since any non-zero value counts as
					// true.
					this.guildJoinType		= guildJoinable;
				}
				else
				{
					this.guildJoinable		= (guildJoinable == 0) ? false : true;
				}			
				
				this.guildJoinLevel			= guildJoinLevel;
				this.guildLeaderCharNo		= guildLeaderCharNo;
				this.guildGuilderCount		= guildGuilderCount;
				this.guildMaxGuilderCount	= guildMaxGuilderCount;
			}

			/// <summary>
			/// Leaves every field at its default, for callers that fill a result by hand.
			/// </summary>
			public SearchInfo() { }

			public ulong					guildNo = 0;
			public string					guildName;
			public Logic.NTable.NFlyweight.NGuild.Level.Flyweight	guildLevel = null;
			public int						guildMark = 0;
			public bool						guildJoinable = false;
			public int						guildJoinLevel = 0;
			public ulong					guildLeaderCharNo = 0;
			public int						guildGuilderCount = 0;
			public int						guildJoinType = 0;
			public int						guildMaxGuilderCount = 0;
		}

		//수호자 정보
		public class Sealer
		{
			public Sealer() { }
			public ulong			charNo	= 0;	//수호자 캐릭터고유번호	
			public int				place	= 0;	//수호자 순번
			public bool				rewarded = false;
		}
	}
}
