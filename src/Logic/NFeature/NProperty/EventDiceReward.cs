/*
 * Holds the dice event's rewards in two sections read in turn: board rewards keyed by board number
 * and cycle rewards keyed by cycle point. Each entry carries a code and an item list. Each
 * reward's items form a singly linked list built by prepending, so they end up in reverse read
 * order. rewardTree indexes rewards by code. Deserialize rebuilds all three tables but leaves
 * RewardFrame alone; Clear resets that as well.
 */
using System.Collections.Generic;

using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
	public class EventDiceReward
	{
		public class Reward
		{
			public class Stock
			{
				public int itemIndex;
				public int itemCount;
				/// <summary>
				/// Points to the item read just before this one; null marks the first item read.
				/// </summary>
				public Stock next;
			}
			
			public string code;
			public Stock stock;
			public Reward(string code)
			{
				this.code = code;
			}
		}

		Dictionary<int, Reward> boardRewardTree = new Dictionary<int, Reward>();
		Dictionary<int, Reward> cycleRewardTree = new Dictionary<int, Reward>();
		/// <summary>
		/// Keeps the first Reward object seen for each code. A later entry with the same code gets
		/// its own new Reward, which the board or cycle table holds but rewardTree does not.
		/// </summary>
		public Dictionary<string, Reward> rewardTree = new Dictionary<string, Reward>();

		public Dictionary<int, Reward> BoardRewardTree { get { return boardRewardTree; } }
		public Dictionary<int, Reward> CycleRewardTree { get { return cycleRewardTree; } }
		public Dictionary<string, Reward> RewardTree { get { return rewardTree; } }
		public uint RewardFrame { get; set; }
		public void Deserialize(AReader reader)
		{
			const bool REQUIRE = true;
			bool bResult;
			
			// 루프 보상 처리
			boardRewardTree.Clear();
			cycleRewardTree.Clear();
			rewardTree.Clear();
			int boardCount;
			bResult = reader.Read(out boardCount);
			for (int i = 0; i < boardCount; i++)
			{
				int boardNo;
				bResult = reader.Read(out boardNo);
				string cycleCode;
				bResult = reader.Read(out cycleCode);

				var reward = new Reward(cycleCode);
				if (!rewardTree.ContainsKey(cycleCode))
				{
					rewardTree.Add(reward.code, reward);
				}
				// Add throws if a board number repeats in the stream; the cycle section below does
				// the same for cycle points.
				boardRewardTree.Add(boardNo, reward);
				
				int itemCount;
				bResult = reader.Read(out itemCount);
				for (int j = 0; j < itemCount; j++)
				{
					Reward.Stock stock = new Reward.Stock();
					int itemIndex;
					bResult = reader.Read(out itemIndex);
					int count;
					bResult = reader.Read(out count);
					stock.itemIndex = itemIndex;
					stock.itemCount = count;

					if (reward.stock != null)
					{
						// Prepends, so items A, B and C read in that order end up as C then B then
						// A when followed from reward.stock.
						stock.next = reward.stock;
					}
					
					reward.stock = stock;
				}
			}

			int cycleCount;
			bResult = reader.Read(out cycleCount);
			for (int i = 0; i < cycleCount; i++)
			{
				int cyclePoint;
				bResult = reader.Read(out cyclePoint);
				string cycleCode;
				bResult = reader.Read(out cycleCode);

				var reward = new Reward(cycleCode);
				if (!rewardTree.ContainsKey(cycleCode))
				{
					rewardTree.Add(reward.code, reward);
				}
				cycleRewardTree.Add(cyclePoint, reward);
				
				int itemCount;
				bResult = reader.Read(out itemCount);
				for (int j = 0; j < itemCount; j++)
				{
					Reward.Stock stock = new Reward.Stock();
					int itemIndex;
					bResult = reader.Read(out itemIndex);
					int count;
					bResult = reader.Read(out count);
					stock.itemIndex = itemIndex;
					stock.itemCount = count;

					if (reward.stock != null)
					{
						stock.next = reward.stock;
					}
					
					reward.stock = stock;
				}
			}
			Trace.Assert(REQUIRE == bResult);
		}

		//! 함수
		#region Func
		public EventDiceReward()
		{
		}
		#endregion

		public void Clear()
		{
			// RewardFrame is reset only here, never by Deserialize.
			this.RewardFrame = 0;
			boardRewardTree.Clear();
			cycleRewardTree.Clear();
			rewardTree.Clear();
		}
	}
}
