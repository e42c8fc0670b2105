/*
 * Keeps the client's state for the rock-paper-scissors event: the ticket item code of the event
 * entry active at the current server time, and a map from play count to a chain of item rewards
 * read from a packet. Deserialize empties the map, looks up the ticket code and then rebuilds the
 * map from the stream. Clear also zeroes RewardFrame. PlayGameIndex and WinGameIndex are plain
 * settable values that neither method touches.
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

using Logic.NTable.NFlyweight.NEvent;

#endregion

namespace Logic.NFeature.NProperty
{
  public class EventRockPaperScissors
  {
    #region 멤버 변수

    public string TicketCode;

    private Dictionary<int, Reward> rewardTree = new Dictionary<int, Reward>();

    #endregion

    #region 프로퍼티

    public Dictionary<int, Reward> RewardTree { get { return rewardTree; } }

    public uint RewardFrame { get; set; }
    public int PlayGameIndex { get; set; }
    public int WinGameIndex { get; set; }
    
    #endregion

    #region 메서드

    public void Deserialize(AReader reader)
    {
      int readVal = 0;
      bool isSuccess = false;
      bool waitSuccess = true;

      rewardTree.Clear();

      DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime();

      // The entry is chosen by the server's local time, so the ticket code follows whichever event
      // is running when the packet arrives; with none active it becomes an empty string.
      RockPaperScissors.Flyweight flyweight = RockPaperScissors.Static.Instance.GetActive(time);

      if(flyweight != null)
        TicketCode = flyweight.RequireItemCode.Value;
      else
        TicketCode = string.Empty;
      

      // readVal is the number of reward groups; zero leaves the map empty.
      isSuccess = reader.Read(out readVal);
      for (int i = 0; i < readVal; ++i)
      {
        int playCount = -1;
        isSuccess = reader.Read(out playCount);

        int stockCount = -1;
        isSuccess = reader.Read(out stockCount);
        
        Reward reward = new Reward();
        reward.playCount = playCount;
        for (int k = 0; k < stockCount; ++k)
        {
          Reward.Stock stock = new Reward.Stock();
          int itemIndex = -1;
          isSuccess = reader.Read(out itemIndex);
          int itemCount = -1;
          isSuccess = reader.Read(out itemCount);
          stock.itemIndex = itemIndex;
          stock.itemCount = itemCount;

          // Each new stock is put at the head of the chain, so the chain runs in reverse of the
          // read order: items read as A then B end up as B → A.
          if (reward.stock != null)
            stock.next = reward.stock;

          reward.stock = stock;
        }
        // Keys are play counts, and Dictionary.Add throws if two groups in one packet share a play
        // count.
        RewardTree.Add(reward.playCount, reward);
      }

      Trace.Assert(waitSuccess == isSuccess);
    }

    public void Clear()
    {
      RewardFrame = 0;
      rewardTree.Clear();
    }

    #endregion

    /// <summary>
    /// One reward group: the play count it belongs to, and the head of a singly linked list of item
    /// index and count pairs, ending where next is null.
    /// </summary>
    public class Reward
    {
      #region 멤버 변수

      public int playCount;
      public Stock stock;

      #endregion

      #region 서브 클래스

      public class Stock
      {
        
        #region 멤버 변수

        public int itemIndex;
        public int itemCount;
        public Stock next;

        #endregion
      }

      #endregion
    }
  }
}
