/*
 * Holds hall-of-fame ranking data: three tiers of ranking tables, plus the player's own weekly and
 * best records and the dojo reward tables read from the server. Each tier is an array with one
 * dictionary per job index, keyed by a ulong. A shared instance comes from GetRanking, and its
 * constructor sizes the arrays from the highest job index in the job table. The Add methods insert
 * or replace rows, and ClearDataList empties the tables while keeping their arrays. Release also
 * resets the selected view state. The two Murung deserializers read fixed-layout reward records
 * from an AReader.
 */
using System;
using System.Collections.Generic;

using Swift.Infra;
using Swift.Infra.NFlyweight;
using DateTime = System.DateTime;

using Swift.Infra.IO;


using Logic.NTable.NFlyweight.NItem;

namespace Logic.NFeature.NProperty
{
	//// 명예의 전당
	public class WeeklyRanking
	{
		public enum Enum_RankTypeFromTime { None=0, CurrentWeek = 1, LastWeek = 16, Complete = 17 };
		// 무릉 랭킹 구간 (탭 순서와 같음)
		public enum RankingType { Beginner = 0, Expert = 1, Master = 2 };

		public class Data
		{
			public Data(long rankNum, String nickName, int job, UInt64 charNo, Int64 score, int record)
			{
				this.RankNum = rankNum;
				this.NickName = nickName;
				this.Job = job;
				this.CharNo = charNo;
				this.Score = score;
				this.Record = record;
			}

			public long RankNum { get; set; }
			public String NickName { get; set; }
			public int Job { get; set; } // job타입
			public UInt64 CharNo { get; set; }
			public Int64 Score { get; set; }
			public int Record { get; set; }
		}

		/// <summary>
		/// Remembers which job and rank tab is selected. Both start at 0 and change only through
		/// the Set methods, since the property setters are private.
		/// </summary>
		public class RankingState
		{
			public RankingState()
			{
				this.CurrentJobType = 0;
				this.CurrentRankType = 0;
			}
			public int CurrentJobType
			{
				get;
				private set;
			}

			public int CurrentRankType
			{
				get;
				private set;
			}

			public void SetJobType(int jobType)
			{
				this.CurrentJobType = jobType;
			}

			public void SetRankType(int rankType)
			{
				this.CurrentRankType = rankType;
			}
		}

		/// <summary>
		/// A plain holder for the player's own weekly standing; the constructor copies its eight
		/// arguments field for field.
		/// </summary>
		public class MyWeeklyRankInfo
		{
			public bool ExistWeekRank;
			public Int64 WeekScore;
			public Int32 WeekRecord;
			public Int64 WeeklyMyRank;
			public Int64 WeeklyRankTotalCount;
			public Int32 RankType;
			public Int32 RankPercent;
			public Int32 ReceiveReward;

			public MyWeeklyRankInfo(bool existWeekRank, Int64 weekScore, Int32 weekRecord, Int64 weeklyMyRank, Int64 weeklyRankTotalCount, Int32 rankType, Int32 rankPercent, Int32 receiveReward)
			{
				this.ExistWeekRank = existWeekRank;
				this.WeekScore = weekScore;
				this.WeekRecord = weekRecord;
				this.WeeklyMyRank = weeklyMyRank;
				this.WeeklyRankTotalCount = weeklyRankTotalCount;
				this.RankType = rankType;
				this.RankPercent = rankPercent;
				this.ReceiveReward = receiveReward;
			}
		}

		public class MyBestRankingInfo
		{
			public bool ExistBestRecord;
			public int BestScore;
			public DateTime BestRecord;

			public MyBestRankingInfo(bool existBestRecord, int bestScore, DateTime bestRecord)
			{
				this.ExistBestRecord = existBestRecord;
				this.BestScore = bestScore;
				this.BestRecord = bestRecord;
			}
		}

		/// <summary>
		/// One dojo reward row. The header fields identify it, and item and itemOne hold the two
		/// reward entries read back to back from the stream.
		/// </summary>
		public class MurungRewardInfoData
		{
			public uint Index;
			public int RankType;
			public int JobIndex;
			public Int64 Rank;
            public MurungRewardItems item;
            public MurungRewardItems itemOne;

			public MurungRewardInfoData(uint index, int rankType, int jobIndex, Int64 rank)
			{
				this.Index = index;
				this.RankType = rankType;
				this.JobIndex = jobIndex;
				this.Rank = rank;
			}
		}

        public class MurungRewardItems
        {
            public int RewardSort;
            public int RewardType;
            public int RewardKey;
            public long RewardPeriod;
            public int RewardValue;

            public MurungRewardItems(int sort, int rewardType, int rewardKey, Int64 period, int rewardValue)
            {
                this.RewardSort = sort;
                this.RewardType = rewardType;
                this.RewardKey = rewardKey;
                this.RewardPeriod = period;
                this.RewardValue = rewardValue;
            }
        }

		/// <summary>
		/// The lazily created shared instance returned by GetRanking.
		/// </summary>
		private static WeeklyRanking ranking = null;
		/// <summary>
		/// The highest job index found in the job table. Every tier array has LastJobIndex + 1
		/// slots, so a job index addresses its dictionary directly.
		/// </summary>
		private int LastJobIndex = 0;
		private RankingState rankingState = null;

		// 기존 명예의 전당
		private Dictionary<ulong, Data>[] beginnerRankingList = null; // 초심자
		private Dictionary<ulong, Data>[] expertRankingList = null; // 달인
		private Dictionary<ulong, Data>[] masterRankingList = null; // 마스터

		public MyWeeklyRankInfo myLastWeekRankInfo { get; set; }
		public MyWeeklyRankInfo myCurrentWeeklyRankInfo { get; set; }
		public MyBestRankingInfo myBestRankingInfo { get; set; }

		/// <summary>
		/// Exposed as-is through DummyList, and emptied by Release.
		/// </summary>
		private List<Data> dummyList = new List<Data>();

		// 무릉도장 순위
		private Dictionary<uint, MurungRewardInfoData> murungRewardInfo = null;
		/// <summary>
		/// Created on the first InsertMurungRewardItemFeature call, so it stays null until then.
		/// </summary>
		public Dictionary<ushort, Item> MurungRewardItemFeatureTree = null;

		public static WeeklyRanking GetRanking()
		{
			// Created on the first call and reused afterwards, so every caller of GetRanking
			// shares the same tables and state.
			if (ranking == null)
			{
				ranking = new WeeklyRanking();
			}
			return ranking;
		}

		// 생성자
		public WeeklyRanking()
		{
			// Scans every job flyweight for the largest index. For example, with a highest index
			// of 7, each array gets 8 slots, 0 through 7.
			foreach (AFlyweight flyweight in Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container)
			{
				Logic.NTable.NFlyweight.NCharacter.Job.Flyweight temp = flyweight as Logic.NTable.NFlyweight.NCharacter.Job.Flyweight;

				ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight pair = temp.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;

				if (this.LastJobIndex < pair.Index.Value)
				{
					this.LastJobIndex = pair.Index.Value;
				}
			}

			if (this.beginnerRankingList != null)
			{
				this.beginnerRankingList = null;
			}
			this.beginnerRankingList = new Dictionary<ulong, Data>[this.LastJobIndex + 1];

			if (this.ExpertRankingList != null)
			{
				this.expertRankingList = null;
			}
			this.expertRankingList = new Dictionary<ulong, Data>[this.LastJobIndex + 1];

			if (this.masterRankingList != null)
			{
				this.masterRankingList = null;
			}
			this.masterRankingList = new Dictionary<ulong, Data>[this.LastJobIndex + 1];

			// Every slot gets an empty dictionary up front, so each job index from 0 to
			// LastJobIndex has a table to add to.
			for (int i = 0; i < this.LastJobIndex + 1; i++)
			{
				Dictionary<ulong, Data> Beginners = new Dictionary<ulong, Data>();
				this.BeginnerRankingList[i] = Beginners;

				Dictionary<ulong, Data> experts = new Dictionary<ulong, Data>();
				this.ExpertRankingList[i] = experts;

				Dictionary<ulong, Data> Masters = new Dictionary<ulong, Data>();
				this.MasterRankingList[i] = Masters;
            }
		}

		public void Release()
		{
			// Empties the tables but keeps the arrays and dictionaries, then resets the selected
			// job and rank tab to 0.
			this.ClearDataList();
			this.dummyList.Clear();
			this.GetRankingState().SetJobType(0);
			this.GetRankingState().SetRankType(0);
		}

		public void ClearDataList()
		{
			// Clears in place, so the dictionaries handed out through the list properties stay the
			// same instances.
			for (int i = 0; i < this.LastJobIndex + 1; i++)
			{
				if ( null == this.beginnerRankingList[i] )
					continue;

				Dictionary<ulong, Data> tempList = this.beginnerRankingList[i];
				tempList.Clear();
			}

			for (int i = 0; i < this.LastJobIndex + 1; i++)
			{
				if ( null == this.expertRankingList[i] )
					continue;

				Dictionary<ulong, Data> tempList = this.expertRankingList[i];
				tempList.Clear();
			}

			for (int i = 0; i < this.LastJobIndex + 1; i++)
			{
				if ( null == this.masterRankingList[i] )
					continue;

				Dictionary<ulong, Data> tempList = this.masterRankingList[i];
				tempList.Clear();
			}
		}

		public RankingState GetRankingState()
		{
			if (this.rankingState == null)
			{
				this.rankingState = new RankingState();
			}
			return this.rankingState;
		}

		public List<Data> DummyList
		{
			get { return this.dummyList; }
		}

		/// <summary>
		/// 초심자 명예의 전당
		/// </summary>
		public Dictionary<ulong, Data>[] BeginnerRankingList
		{
			get { return this.beginnerRankingList; }
		}

		public void AddBeginner(int jobIndex, ulong key, Data values)
		{
			// jobIndex must lie in 0..LastJobIndex, or the array access throws
			// IndexOutOfRangeException.
			Dictionary<ulong, Data> list = this.BeginnerRankingList[jobIndex];

			if (null == list)
			{
				this.BeginnerRankingList[jobIndex] = new Dictionary<ulong, Data>();
			}

			Data value = null;
			// An existing row under the same key is removed first, so the Add below replaces it
			// instead of throwing on a duplicate key.
			if (true == list.TryGetValue(key, out value))
			{
				list.Remove(key);
			}
			
			list.Add(key, values);
        }

        /// <summary>
        /// 달인 명예의 전당
		/// </summary>
		public Dictionary<ulong, Data>[] ExpertRankingList
		{
			get { return this.expertRankingList; }
        }

        public void AddExpert(int jobIndex, ulong key, Data values)
        {
			Dictionary<ulong, Data> list = this.ExpertRankingList[jobIndex];

			if (null == list)
			{
				this.ExpertRankingList[jobIndex] = new Dictionary<ulong, Data>();
			}

			Data value = null;
			// Same replace-by-key rule as AddBeginner, applied to the expert table.
			if (list.TryGetValue(key, out value))
			{
				list.Remove(key);
			}

			list.Add(key, values);
		}

        /// <summary>
        /// 마스터 명예의 전당
		/// </summary>
		public Dictionary<ulong, Data>[] MasterRankingList
		{
			get { return this.masterRankingList; }
		}

        public void AddMaster(int jobIndex, ulong key, Data values)
        {
			Dictionary<ulong, Data> list = this.MasterRankingList[jobIndex];

			if (null == list)
			{
				this.MasterRankingList[jobIndex] = new Dictionary<ulong, Data>();
			}

			Data value = null;
			// Same replace-by-key rule as AddBeginner, applied to the master table.
			if (list.TryGetValue(key, out value))
			{
				list.Remove(key);
			}

			list.Add(key, values);
		}

		/// <summary>
		/// 무릉도장 순위
		/// </summary>
		public Dictionary<uint, MurungRewardInfoData> MurungRewardInfo
		{
			get { return this.murungRewardInfo; }
		}

		public MurungRewardInfoData myMurungReward
		{
			get;
			set;
		}

		public void DeserializeMurungRewardInfo(AReader reader)
		{
			Boolean result = true;

			// An earlier table is emptied rather than replaced, so references to it stay valid.
			if(null != this.MurungRewardInfo)
			{
				this.MurungRewardInfo.Clear();
			}

			int totalCount = 0;

			// The record count arrives as an int. With zero records and no earlier table,
			// MurungRewardInfo remains null, because the table is only created inside the loop.
			result = reader.Read(out totalCount);

			for(int i = 0; i < totalCount; i++)
			{
				// Each record is read in fixed order: uint index, int rankType, int jobIndex,
				// Int64 rank, then two reward items of int sort, int type, int key, Int64 period
				// and int value each.
				uint index = 0;
				result = reader.Read(out index);
				int rankType = 0;
				result = reader.Read(out rankType);
				int jobIndex = 0;
				result = reader.Read(out jobIndex);
				Int64 rank = 0;
				result = reader.Read(out rank);

                int sort = 0;
                result = reader.Read(out sort);
                int type = 0;
                result = reader.Read(out type);
                int key = 0;
                result = reader.Read(out key);
                Int64 period = 0;
                result = reader.Read(out period);
                int value = 0;
                result = reader.Read(out value);

                int sortOne = 0;
                result = reader.Read(out sortOne);
                int typeOne = 0;
                result = reader.Read(out typeOne);
                int keyOne = 0;
                result = reader.Read(out keyOne);
                Int64 periodOne = 0;
                result = reader.Read(out periodOne);
                int valueOne = 0;
                result = reader.Read(out valueOne);

				Logic.NSystem.Static.Trace.Assert(true == result, string.Empty);

				MurungRewardInfoData temp = new MurungRewardInfoData(index, rankType, jobIndex, rank);
                temp.item = new MurungRewardItems(sort, type, key, period, value);
                temp.itemOne = new MurungRewardItems(sortOne, typeOne, keyOne, periodOne, valueOne);

                if(null == this.MurungRewardInfo)
				{
					this.murungRewardInfo = new Dictionary<uint, MurungRewardInfoData>();
				}

				// Dictionary.Add throws if two records share the same index.
				this.MurungRewardInfo.Add(index, temp);
			}
		}

		public void DeserializeMurungReward(AReader reader, bool OnRead)
		{
			Boolean result = true;

			// 보상 받기 전에 내려오는 지난 주 순위, 없다면 랭크정보 null
			if(false == OnRead)
			{
				// When OnRead is false, nothing is read from the stream and myMurungReward keeps
				// its current value, so the caller decides whether a record follows.
				return;
			}

			// Uses the same field layout as one record in DeserializeMurungRewardInfo.
			uint index = 0;
			result = reader.Read(out index);
			int rankType = 0;
			result = reader.Read(out rankType);
			int jobIndex = 0;
			result = reader.Read(out jobIndex);
			Int64 rank = 0;
			result = reader.Read(out rank);

			int sort = 0;
			result = reader.Read(out sort);
			int type = 0;
			result = reader.Read(out type);
			int key = 0;
			result = reader.Read(out key);
			Int64 period = 0;
            result = reader.Read(out period);
            int value = 0;
            result = reader.Read(out value);

			int sortOne = 0;
			result = reader.Read(out sortOne);
			int typeOne = 0;
			result = reader.Read(out typeOne);
			int keyOne = 0;
			result = reader.Read(out keyOne);
			Int64 periodOne = 0;
			result = reader.Read(out periodOne);
			int valueOne = 0;
			result = reader.Read(out valueOne);

            Logic.NSystem.Static.Trace.Assert(true == result, string.Empty);

			if(null != this.myMurungReward)
			{
				this.myMurungReward = null;
			}

			// Each call replaces the whole object, so earlier references to myMurungReward keep
			// the old values.
			this.myMurungReward = new MurungRewardInfoData(index, rankType, jobIndex, rank);
			this.myMurungReward.item = new MurungRewardItems(sort, type, key, period, value);
            this.myMurungReward.itemOne = new MurungRewardItems(sortOne, typeOne, keyOne, periodOne, valueOne);
		}

		public void InsertMurungRewardItemFeature(ushort key)
		{
			if(null == this.MurungRewardItemFeatureTree)
			{
				this.MurungRewardItemFeatureTree = new Dictionary<ushort, Item>();
			}

			Item feature;
			// An Item is added only once per key; a key already present is left untouched and the
			// call returns.
			if(this.MurungRewardItemFeatureTree.TryGetValue(key, out feature))
			{
				return;
			}
			else
			{
				feature = new Item(key);
				this.MurungRewardItemFeatureTree.Add(key, feature);
			}
		}
	}
}
