/*
 * Tracks the player's current world: the map flyweight set by Open, warp and revive flags, and
 * boss-raid reward selections with per-item recipient name lists. The star-force queries read the
 * flyweight's StarForce block and treat a null block as no star force. Open must have supplied a
 * flyweight before those queries are called.
 */
using System;
using System.Collections.Generic;

using Swift.Infra;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;

using Logic.NTable.NFlyweight.NWorld;

namespace Logic.NFeature.NProperty
{		
	public class World
	{
		public class Reward
		{
			public class Pair
			{
				public Int32 itemIndex;
				public Int32 stackCount;

				/// <summary>
				/// Starts empty for each Pair, so names can be appended without a null check.
				/// </summary>
				public List<String> charNameList = new List<String>();
			}

			public Dictionary<Int32, Pair> PairTree = new Dictionary<int, Pair>();
		}

		public Dictionary<Int32, Boolean> WarpTree = new Dictionary<Int32, Boolean>();
        public World()
		{		
			this.ReviveState = false;
			ChangeWarpState = false;
			this.rewardSelect = false;
			this.reward = new Reward();
		}

        // 보스레이드
		public Reward reward
		{
			get;
			set;
		}

		public Boolean rewardSelect
		{
			get;
			set;
		}

		public int selectIndex
		{
			get;
			set;
		}

		public int rewardItemIndex
		{
			get;
			set;
		}

		public int rewardItemStackCount
		{
			get;
			set;
		}

		public Boolean ReviveState
		{
			get;
			set;
		}

		public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight Flyweight
		{
			get;
			set;
		}

		public Boolean ChangeWarpState
		{
			get;
			set;
		}


		public void Open(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight flyweight)
		{
			this.ReviveState = false;
			this.Flyweight = flyweight;
		}

		/// <summary>
		/// Resets only ReviveState; the flyweight, warp and reward state stay as they were.
		/// </summary>
		public void Clear()
		{
			this.ReviveState = false;
		}

		/// <summary>
		/// 판에서 플레이 가능, 별옵션을 적용받는 맵인지 판단한다
		/// </summary>
		public Boolean GetIsStarForceMap()
		{
			// Example: a block that is present but has Count 0 still yields false; only a present
			// block with Count 1 or more yields true.
			if(this.Flyweight.StarForce.Null)
			{
				return false;
			}
			else if(0 < this.Flyweight.StarForce.Count)
			{
				return true;
			}

			return false;
		}

		public int GetStarForceCount()
		{
			if (this.Flyweight.StarForce.Null)
			{
				return 0;
			}

			return this.Flyweight.StarForce.Count;
		}

		public Boolean GetIsConnectStarForce()
		{
			if (this.Flyweight.StarForce.Null)
			{
				return false;
			}
			else if (this.Flyweight.StarForce.IsConnectStarForce)
			{
				return true;
			}

			return false;
		}
	}
}
