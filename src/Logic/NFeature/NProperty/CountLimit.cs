/*
 * Tracks count limits per index, each with a current count, an initial time and an enable time.
 * Deserialize clears the table and reads an int count, then per entry an index, count, initial
 * time and enable time. Entries are updated in place by index.
 */
using Swift.Infra;
using Swift.Infra.IO;
using System.Collections.Generic;
using System;

namespace Logic.NFeature.NProperty
{
	public class CountLimit
	{
		Dictionary<int, Stock> stockTree = new Dictionary<int, Stock>();

		//! 함수
		#region Func
		public CountLimit()
		{
		}

		public void Clear()
		{
			stockTree.Clear();
		}
		#endregion

		//! 프로퍼티

		public Dictionary<int, Stock> StockTree { get { return stockTree; } }
	
		//! 변수
		public class Stock
		{
			public int index;
			public int count;
			public DateTime initialTime;
			public DateTime enableTime;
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
				DateTime enableTime;
				bResult = reader.Read(out enableTime);
				Stock stock = null;
				// Clear has already emptied the table, so an existing entry is found here only
				// when the same index repeats in the stream; the later entry then overwrites the
				// earlier one.
				if(!stockTree.TryGetValue(index, out stock))
				{
					stock = new Stock();
					stockTree.Add(index, stock);
				}
				stock.index = index;
				stock.count = currCount;
				stock.initialTime = initialTime;
				stock.enableTime = enableTime;
			}
		}
	}
}
