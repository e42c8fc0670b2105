/*
 * Tracks event count limits per index, each holding a current count and an initial time.
 * Deserialize clears the table and then reads an int count followed by (index, count, initial
 * time) records, updating entries in place by index.
 */
using Swift.Infra;
using Swift.Infra.IO;
using System.Collections.Generic;
using System;

namespace Logic.NFeature.NProperty
{
	public class EventCountLimit
	{
		Dictionary<int, Stock> stockTree = new Dictionary<int, Stock>();

		//! 함수
		#region Func
		public EventCountLimit()
		{
		}

		public void Clear()
		{
			stockTree.Clear();
		}
		#endregion

		//! 프로퍼티

		public Dictionary<int, Stock> StockTree { get { return stockTree; } }
	
		public class Stock
		{
			public int index;
			public int count;
			public DateTime initialTime;
		}

		public void Deserialize( AReader reader )
		{
			Clear();

			bool bResult;
			
			int count;
			bResult = reader.Read(out count);
			
			for(int i = 0; i < count; i++)
			{
				int index;
				bResult = reader.Read(out index);
				int currCount;
				bResult = reader.Read(out currCount);
				DateTime initialTime;
				bResult = reader.Read(out initialTime);
				Stock stock = null;
				// After Clear, an entry is found here only when an index repeats within the
				// stream; the later record then overwrites it.
				if(!stockTree.TryGetValue(index, out stock))
				{
					stock = new Stock();
					stockTree.Add(index, stock);
				}
				stock.index = index;
				stock.count = currCount;
				stock.initialTime = initialTime;
			}
		}
	}
}
