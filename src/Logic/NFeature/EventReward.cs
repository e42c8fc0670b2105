/*
 * Caches a table of event rewards keyed by reward code, where each reward holds a singly linked
 * chain of stock entries. Deserialize replaces the table only when the incoming version string or
 * frame number differs from the cached pair. Search and the Reward helpers answer lookups against
 * the table.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;
using b8 = System.Boolean;
using i4 = System.Int32;
using i8 = System.Int64;

namespace Logic.NFeature
{
    public class EventReward
    {
        public EventReward()
        {
        }

        public Dictionary<string, Reward> RewardTree
        {
            get
            {
                return rewardTree;
            }
        }

        public string Version
        {
            get
            {
                return version;
            }
        }

        public uint Frame
        {
            get
            {
                return frame;
            }
        }

        /// <summary>
        /// Returns null when the code is not in the table, because TryGetValue leaves the out value
        /// at its default.
        /// </summary>
        public Reward Search(string code)
        {
            Reward reward = null;
            rewardTree.TryGetValue(code, out reward);
            return reward;
        }

        public void Deserialize(AReader reader)
        {
            b8 success = true;

            bool flag;
            string version;
            flag = reader.Read(out version);

            uint frame;
            flag = reader.Read(out frame);

            // A matching version and frame mean the cached table is current, so the method returns
            // before reading the reward count.
            if (this.version == version && this.frame == frame)
            {
                return;
            }

            this.version = version;
            this.frame = frame;

            rewardTree.Clear();

            i4 count;
            flag = reader.Read(out count);
            for (int i = 0; i < count; ++i)
            {
                string code;
                flag = reader.Read(out code);
                
                i4 stockCount;
                flag = reader.Read(out stockCount);

                Reward reward = new Reward(code);
                // Only the first Reward created for a given code is stored in the table.
                if (false == rewardTree.ContainsKey(code))
                {
                    rewardTree.Add(reward.code, reward);
                }

                for (int j = 0; j < stockCount; ++j)
                {
                    Reward.Stock stock = new Reward.Stock();
                    flag = reader.Read(out stock.type);
                    flag = reader.Read(out stock.key);
                    flag = reader.Read(out stock.value);
                    flag = reader.Read(out stock.period);
                    flag = reader.Read(out stock.jobIndex);

                    // Each stock is pushed onto the head of the chain, so the chain runs in
                    // reverse read order: stocks read as A, B, C are linked C, then B, then A.
                    if (reward.stock != null)
                        stock.next = reward.stock;
                    reward.stock = stock;
                }
            }

            Trace.Assert(success == flag);
        }

        public Dictionary<string, Reward> rewardTree = new Dictionary<string, Reward>();
        uint frame;
        string version = string.Empty;

        public class Reward
        {
            private const int StockTypeItem = 6;

            public string code;
            public Stock stock;

            public Reward(string code)
            {
                this.code = code;
            }

            /// <summary>
            /// Walks the chain from its head and returns the key of the first stock whose type is
            /// the item type, cast to int, or 0 when there is none. Because stocks are inserted at
            /// the head, this is the item stock read last.
            /// </summary>
            public int GetItemIndex()
            {
                for (Stock itr = this.stock; null != itr; itr = itr.next)
                {
                    if (itr.type == StockTypeItem)
                    {
                        return (int)itr.key;
                    }
                }
                return 0;
            }

            /// <summary>
            /// Uses the same walk as GetItemIndex and returns that stock's value as the count, or 0
            /// when the chain has no item stock.
            /// </summary>
            public int GetItemCount()
            {
                for (Stock itr = this.stock; null != itr; itr = itr.next)
                {
                    if (itr.type == StockTypeItem)
                    {
                        return itr.value;
                    }
                }
                return 0;
            }

            public class Stock
            {
                public i4 type;

                public i8 key;

                public i4 value;

                public i8 period;

                public int jobIndex;

                public Stock next;
            }
        }
    }
}
