/*
 * Holds play-time event rewards keyed by minutes, each with a linked list of item stocks.
 * Deserialize replaces the whole tree from a binary reader. RewardFrame is not part of the stream
 * and is reset only by Clear.
 */
using System.Collections.Generic;

namespace Logic.NFeature.NProperty
{
    public class PlayTimeEventReward
    {
        public class Reward
        {
            public class Stock
            {
                public int itemIndex;
                public int itemCount;
                public Stock next;
            }

            public int minutes;
            public Stock stock;

            public Reward()
            {
            }
        }

        Dictionary<int, Reward> rewardTree = new Dictionary<int, Reward>();

        public PlayTimeEventReward()
        {
        }

        public Dictionary<int, Reward> RewardTree
        {
            get { return rewardTree; }
        }

        public uint RewardFrame
        {
            get;
            set;
        }

        public void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool result = true;

            // Clearing first makes each call a full replacement; Add still throws if two rewards
            // in one record share the same minutes.
            rewardTree.Clear();
            int treeSize;
            result = reader.Read(out treeSize);
            for (int i = 0; i < treeSize; ++i)
            {
                int minutes;
                result = reader.Read(out minutes);

                int stockSize;
                result = reader.Read(out stockSize);
                Reward reward = new Reward();
                reward.minutes = minutes;
                for (int j = 0; j < stockSize; ++j)
                {
                    Reward.Stock stock = new Reward.Stock();
                    int itemIndex;
                    result = reader.Read(out itemIndex);
                    int itemCount;
                    result = reader.Read(out itemCount);
                    stock.itemIndex = itemIndex;
                    stock.itemCount = itemCount;
                    // Each stock is pushed onto the front of the list, so the list ends up in
                    // reverse read order: stocks read as A, B, C are linked C, then B, then A.
                    // With a stock count of 0, stock stays null.
                    if (reward.stock != null)
                        stock.next = reward.stock;
                    reward.stock = stock;
                }

                RewardTree.Add(reward.minutes, reward);
            }

            Swift.Infra.Trace.Assert(result == true);
        }

        public void Clear()
        {
            RewardFrame = 0;
            rewardTree.Clear();
        }
    }
}
