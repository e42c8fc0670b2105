/*
 * Tracks active hot-time bonuses. Each hot-time number maps to its type and value, and a second
 * map holds the summed value per type. Deserialize fills both maps from a packet. ChangeHotTime
 * later brings them in line with Static.HotTime.NoTree, removing hot times that are gone and
 * adding new ones, while keeping the per-type sums up to date.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections.Generic;

using Swift.Infra;
using Swift.Infra.IO;

using Logic.NFeature;
using Logic.NFeature.NAgent;
using Logic.NSystem;

#endregion

namespace Logic.NFeature.NProperty
{
  public class HotTime
  {
    #region 서브 클래스

    public class Stock
    {
      #region 멤버 변수
      public int hotTimeNo;
      public int type;
      public int value;
      
      #endregion
      
    }

    #endregion


    #region 멤버 변수

    private Dictionary<int, Stock> hotTimeNoTree = new Dictionary<int, Stock>();
    /// <summary>
    /// Keyed by type, holding the sum of the values of all current hot times of that type.
    /// </summary>
    private Dictionary<int, int> valueTree = new Dictionary<int, int>();
    #endregion

    #region 프로퍼티

    public Dictionary<int, Stock> HotTimeNoTree
    {
      get { return hotTimeNoTree; }
    }

    public Dictionary<int, int> ValueTree
    {
      get { return valueTree; }
    }

    #endregion

    #region 생성자 & 소멸자
    
    public HotTime()
    {
      
    }

    #endregion
    
    #region 메서드

    public void Clear()
    {
      hotTimeNoTree.Clear();
      valueTree.Clear();
    }

    public void Deserialize(AReader reader)
    {
      Boolean waitSuccess = true;

      Boolean isSuccess = false;

      Int32 count = 0;
      isSuccess = reader.Read(out count);
      Trace.Assert(waitSuccess == isSuccess);

      Int32 noVal = 0;
      Int32 typeVal = 0;
      Int32 valueVal = 0;

      // The three reads per entry must stay in order: number, type, value.
      for (int i = 0; i < count; ++i)
      {
        isSuccess = reader.Read(out noVal);
        isSuccess = reader.Read(out typeVal);
        isSuccess = reader.Read(out valueVal);
        Trace.Assert(waitSuccess == isSuccess);

        Stock stock = new Stock();
        stock.hotTimeNo = noVal;
        stock.type = typeVal;
        stock.value = valueVal;
        // Entries go into the existing map without clearing it, and a repeated hot-time number
        // throws.
        hotTimeNoTree.Add(noVal, stock);

        bool result = valueTree.ContainsKey(stock.type);

        // Hot times of the same type stack: type 1 with values 10 and 20 gives ValueTree[1] = 30.
        if (!result)
          valueTree.Add(stock.type, stock.value);
        else        
          valueTree[stock.type] += stock.value;
      }
    }

    /// <summary>
    /// Works out both differences before changing anything, because a Dictionary cannot be changed
    /// while it is being enumerated.
    /// </summary>
    public void ChangeHotTime()
    {
      Dictionary<int, Stock> addStock = new Dictionary<int, Stock>();
      Dictionary<int, Stock> removeStock = new Dictionary<int, Stock>();

      var hotTime = Static.HotTime;
      foreach (var i in hotTimeNoTree)
      {
        
        bool result = hotTime.NoTree.ContainsKey(i.Key);
        if (!result)
        {
          Stock stock = new Stock();
          stock.hotTimeNo = i.Value.hotTimeNo;
          stock.type = i.Value.type;
          stock.value = i.Value.value;
          removeStock.Add(i.Key, stock);
        }
      }

      foreach (var i in hotTime.NoTree)
      {
        bool result = hotTimeNoTree.ContainsKey(i.Key);
        if (!result)
        {
          Stock stock = new Stock();
          stock.hotTimeNo = i.Key;
          stock.type = i.Value.type;
          stock.value = i.Value.value;
          addStock.Add(i.Key, stock);
        }
      }

      // Removing a hot time subtracts its value from its type's sum and drops the type once the
      // sum reaches zero or less: with type 1 at 30, removing a 10 leaves 20, and removing the
      // last 20 deletes the key.
      foreach (var i in removeStock)
      {
        hotTimeNoTree.Remove(i.Key);

        Int32 value = 0;
        bool result = valueTree.TryGetValue(i.Value.type, out value);
        if (!result)
          continue;

        valueTree[i.Value.type] -= i.Value.value;
        if (valueTree[i.Value.type] <= 0)
          valueTree.Remove(i.Value.type);
      }


      // Added hot times get fresh Stock copies, and their values start or add to their type's sum.
      foreach (var i in addStock)
      {
        Stock stock = new Stock();
        stock.hotTimeNo = i.Value.hotTimeNo;
        stock.type = i.Value.type;
        stock.value = i.Value.value;

        hotTimeNoTree.Add(stock.hotTimeNo, stock);

        Int32 value = 0;
        bool result = valueTree.TryGetValue(i.Value.type, out value);
        if (!result)
        {
          valueTree.Add(i.Value.type, i.Value.value);
          continue;
        }
        valueTree[i.Value.type] += i.Value.value;
      }
    }
    #endregion
  }
}
