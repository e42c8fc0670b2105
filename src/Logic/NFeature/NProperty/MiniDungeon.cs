using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
	/// <summary>
	/// Mini dungeon state of the user: tickets and time left, what the current run has gathered
	/// (collection), the best records per play length and the buff boosters chosen for the run.
	/// </summary>
	public class MiniDungeon
	{
		public class Collection
		{
			public Int32 DeadCount;
			public Int32 TotalDamage;
			public Int32 Exp;
			public Int32 ExpBuff;
			public Int32 Money;
			public Int32 MoneyBuff;

			/// <summary>
			/// Kill count per monster number, as the last kill notice gave it.
			/// </summary>
			public Dictionary<Int32, Int32> CountTree = new Dictionary<Int32, Int32>();

			/// <summary>
			/// Gear count per set: 0 = A set, 1 = B set, 2 = C set.
			/// </summary>
			public Dictionary<Byte, Int32> ItemCountTree = new Dictionary<Byte, Int32>();

			// 최고 기록 갱신 여부
			public Boolean ChangeBestScoreMonsterKillCount;
			public Boolean ChangeBestScoreMonsterExperience;
			public Boolean ChangeBestScoreMonsterBuffExperience;
			public Boolean ChangeBestScoreMonsterMoney;
			public Boolean ChangeBestScoreMonsterBuffMoney;
			public Boolean ChangeBestScoreMonsterTotalDamage;
		}

		/// <summary>
		/// Best record of one play length; Type is that length in seconds, the key it is kept under.
		/// </summary>
		public class BestScore
		{
			public Int32 Type;
			public Int32 MonsterKillCount;
			public Int32 Experience;
			public Int32 BuffExperience;
			public Int32 Money;
			public Int32 BuffMoney;
			public Int32 TotalDamage;
		}

		public Int32 RemainTicket;
		public Int32 RemainSec;
		public Int32 MonsterSetIndex;
		public Int32 PlayTotalSec;

		public Collection collection = new Collection();
		public Dictionary<Int32, BestScore> BestScoreTree = new Dictionary<Int32, BestScore>();
		public List<Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> buffBoosterFlyList = new List<Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight>();

		/// <summary>
		/// Ends a run: the gathered values, the time and the chosen boosters go; tickets and best
		/// records stay.
		/// </summary>
		public void Clear()
		{
			collection = new Collection();
			RemainSec = 0;
			MonsterSetIndex = 0;
			PlayTotalSec = 0;
			buffBoosterFlyList.Clear();
		}

		/// <summary>
		/// Reads the play length, the run's collection, which best records it renewed, then the best
		/// records (byte count, then play seconds and the record for each), replacing what was held.
		/// </summary>
		public void Deserialize(AReader reader)
		{
			Boolean result;
			Collection read = new Collection();

			result = reader.Read(out PlayTotalSec);
			result = reader.Read(out read.DeadCount);
			result = reader.Read(out read.TotalDamage);
			result = reader.Read(out read.Exp);
			result = reader.Read(out read.ExpBuff);
			result = reader.Read(out read.Money);
			result = reader.Read(out read.MoneyBuff);
			result = reader.Read(out read.ChangeBestScoreMonsterKillCount);
			result = reader.Read(out read.ChangeBestScoreMonsterExperience);
			result = reader.Read(out read.ChangeBestScoreMonsterBuffExperience);
			result = reader.Read(out read.ChangeBestScoreMonsterMoney);
			result = reader.Read(out read.ChangeBestScoreMonsterBuffMoney);
			result = reader.Read(out read.ChangeBestScoreMonsterTotalDamage);
			Trace.Assert(true == result);

			Byte itemSetCount;
			result = reader.Read(out itemSetCount); Trace.Assert(true == result);
			for (Byte i = 0; i < itemSetCount; ++i)
			{
				Byte set;
				Int32 count;
				result = reader.Read(out set);
				result = reader.Read(out count); Trace.Assert(true == result);
				read.ItemCountTree[set] = count;
			}
			// The kill counts come with the kill notices, not with this block.
			foreach (KeyValuePair<Int32, Int32> pair in collection.CountTree)
				read.CountTree.Add(pair.Key, pair.Value);
			collection = read;

			Byte bestCount;
			result = reader.Read(out bestCount); Trace.Assert(true == result);
			BestScoreTree.Clear();
			for (Byte i = 0; i < bestCount; ++i)
			{
				BestScore best = new BestScore();
				result = reader.Read(out best.Type);
				result = reader.Read(out best.MonsterKillCount);
				result = reader.Read(out best.Experience);
				result = reader.Read(out best.BuffExperience);
				result = reader.Read(out best.Money);
				result = reader.Read(out best.BuffMoney);
				result = reader.Read(out best.TotalDamage); Trace.Assert(true == result);
				BestScoreTree[best.Type] = best;
			}
		}
	}
}
