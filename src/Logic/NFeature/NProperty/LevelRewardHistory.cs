/*
 * Records which level rewards have been received, as a set of indices stored in a map of Stock
 * objects. Deserialize replaces the set from a packet, and Search returns null for an index not
 * yet received.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;

using Logic.NConfig;
using Logic.NFeature.NAgent;
using Logic.NSystem;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NItem;

#endregion

namespace Logic.NFeature.NProperty
{
  public class LevelRewardHistory
  {
    public class Stock
    {
      public Int32 index;
    }

    private Dictionary<Int32, Stock> stockTree = new Dictionary<Int32, Stock>();

    public Dictionary<Int32, Stock> StockTree
    {
      get { return this.stockTree; }
      set { this.stockTree = value; }
    }

    public void Clear()
    {
      stockTree.Clear();
    }

    /// <summary>
    /// Adding an index twice keeps a single entry.
    /// </summary>
    public void SetStock(Int32 index)
    {
      Stock stock = null;
      if (!stockTree.TryGetValue(index, out stock))
      {
        stock = new Stock();
        stockTree.Add(index, stock);
      }
      stock.index = index;
    }

    public Stock Search(Int32 index)
    {
      Stock result = null;
      if (!stockTree.TryGetValue(index, out result))
        return null;

      return result;
    }

    public void Deserialize(AReader reader)
    {
      Boolean waitSuccess = true;
      // Clearing first makes the result match only the indices in this packet; a count of zero
      // leaves the set empty.
      this.Clear();
      Boolean isSuccess = false;

      Int32 listCount;
      isSuccess = reader.Read(out listCount);
      stockTree.Clear();

      for (Int32 i = 0; i < listCount; ++i)
      {
        Int32 index;
        isSuccess = reader.Read(out index);
        Trace.Assert(waitSuccess == isSuccess);

        SetStock(index);
      }
    }
  }
}
