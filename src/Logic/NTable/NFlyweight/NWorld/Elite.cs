/*
 * Describes Elite rows: an open flag, level limits and recommendations, fighting power, a user
 * cap, entry and wait-room worlds, a cash revive and a reward item set. After validation, Extend
 * expands each row's reward item set into RewardItems groups. Each group holds its items' rates
 * together with each item's percentage share. World and WaitRoom resolve lazily from the World
 * binary container by code.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NDrop;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NShop;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NWorld
{
	public class Elite
	{
		[Flyweight("Elite")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public Bool IsOpen;
			public Integer MinLevel;
			public Integer RecommendMinLevel;
			public Integer RecommendMaxLevel;
			public Integer FightingPower;

			public Integer MaxUser;
			public Integer Challenge;
			
			private CodeRef<World.Flyweight> SheetWorld; // 입장맵
			private CodeRef<World.Flyweight> SheetWaitRoom; // 대기실
			private World.BinaryFlyweight world;
			private World.BinaryFlyweight waitRoom;

			public CodeRef<CashRevive.Flyweight> CashReviveCode;
			
			public CodeRef<RewardItemSet.Flyweight> RewardItemSetCode;
			public List<RewardItems> RewardItemList = new List<RewardItems>();

			public Flyweight()
			{
				Index = new Index("Index", this);
				IsOpen = new Bool("Open", this);
				MinLevel = new Integer("MinLevel", this);
				RecommendMinLevel = new Integer("RecommendMinLevel", this);
				RecommendMaxLevel = new Integer("RecommendMaxLevel", this);
				FightingPower = new Integer("FightingPower", this);
				MaxUser = new Integer("MaxUser", this);

				SheetWorld = new CodeRef<World.Flyweight>("World", this);
				SheetWaitRoom = new CodeRef<World.Flyweight>("WaitRoom", this);
				
				CashReviveCode = new CodeRef<CashRevive.Flyweight>("CashReviveCode", this);
				RewardItemSetCode = new CodeRef<RewardItemSet.Flyweight>("RewardItemSetCode", this);
			}

			/// <summary>
			/// Resolved and cached on first access; while the lookup returns null, it repeats on
			/// every call. WaitRoom works the same way.
			/// </summary>
			public World.BinaryFlyweight World
			{
				get
				{
					if (world == null)
					{
						world = NWorld.World.Static.Instance.BinaryContainer.SearchCode(SheetWorld.Value);
					}

					return world;
				}
			}

			public World.BinaryFlyweight WaitRoom
			{
				get
				{
					if (waitRoom == null)
					{
						waitRoom = NWorld.World.Static.Instance.BinaryContainer.SearchCode(SheetWaitRoom.Value);
					}

					return waitRoom;
				}
			}
		}

		private class Extend : IExtend
		{
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				
			}

			public void OnAfterLink()
			{
				
			}

			public void OnAfterValidate()
			{
				foreach (var pair in Static.Instance.Container)
				{
					var inst = pair as Flyweight;
					// Adds one RewardItems group per entry of the referenced set. Groups are
					// appended, so running this hook again would add them a second time.
					foreach (var rewardItemInfo in inst.RewardItemSetCode.Flyweight.RewardItemSet)
					{
						var rewardItemlist = new RewardItems();
						inst.RewardItemList.Add(rewardItemlist);
						foreach (var data in rewardItemInfo.RewardItemSetCode.Flyweight.ItemSet)
						{
							var item = new RewardItems.RateData();
							item.ItemCode = data.ItemCode.Value;
							item.Rate = data.Rate.Value;
							
							// The whole total is summed before any BootyRate is set, which is why
							// shares are computed in a separate loop.
							rewardItemlist.TotalRate += data.Rate.Value;
							rewardItemlist.RewardItemList.Add(item);
						}
						foreach (var rateData in rewardItemlist.RewardItemList)
						{
							// Gives each item's share as a percentage of its group total: rates 10
							// and 30 give a total of 40, so BootyRate is 25 and 75. A group whose
							// rates sum to 0 gets NaN from 0f / 0f.
							rateData.BootyRate = ((float)rateData.Rate / (float)rewardItemlist.TotalRate) * 100;
						}
					}
				}
			}
		}

		/// <summary>
		/// One weighted group of reward items; TotalRate is the sum of its members' Rate values.
		/// </summary>
		public class RewardItems
		{
			public int TotalRate = 0;
			
			public List<RateData> RewardItemList = new List<RateData>();

			public class RateData
			{
				public string ItemCode;
			
				private Item.BinaryFlyweight item;
			
				public int Rate;

				public Item.BinaryFlyweight Item
				{
					get
					{
						if (item == null)
						{
							item = NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode);
						}

						return item;
					}
				}

				public float BootyRate; //확률
			}
		}

	
		public class Static : Facade<Elite.Flyweight>
		{
			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Static() : base(new Extend())
			{
			}
		}
	}
}
