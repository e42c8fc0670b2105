/*
 * Holds expedition state for the client: per-dungeon success values, a character ranking, two
 * ranker maps, and a revive limit. Deserialize replaces the dungeon map and refreshes the revive
 * limit from a packet. Ranking entries come in through InsertAndUpdate, which writes to a lookup
 * map and to an ordered list that hold the same objects. Callers can sort that list with
 * DamageSort or PotionSort. ClearRanking resets all ranking data. Close resets the dungeons,
 * ranking map and list and the DevOpen flag.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;

using Logic.NSystem;
using Logic.NConfig;

using Logic.NFeature;
using Logic.NFeature.NAgent;


using Logic.NTable.NFlyweight;


#endregion

namespace Logic.NFeature.NProperty
{
  public class Expedition
  {
    public Dictionary<Int32, ExpeditionDungeon> ExpeditionDungeonTree = new Dictionary<Int32, ExpeditionDungeon>();
    public class ExpeditionDungeon
    {
      public Int32 index;
      public Int32 success;
    }

    //랭킹
    public class Ranking
    {
      public Int64 charNo;
      public Int32 sort;
      public String charName = String.Empty;
      public Int64 damage;
      public Int32 potion;
    }
    /// <summary>
    /// Both collections point to the same Ranking objects: the map finds a character by number, and
    /// the list keeps insertion order until a caller sorts it.
    /// </summary>
    private Dictionary<Int64, Ranking> rankingTree = new Dictionary<Int64, Ranking>();
    private List<Ranking> rankingList = new List<Ranking>();

    public List<Ranking> RankingList
    {
      get { return this.rankingList; }
    }

    /// <summary>
    /// Orders by damage from high to low, then by potion from high to low: (500 damage, 1 potion)
    /// sorts before (300, 9), and (300, 3) sorts before (300, 1).
    /// </summary>
    public class DamageSort : IComparer<Ranking>
    {
      public int Compare(Ranking left, Ranking right)
      {
        if (left.damage > right.damage)
          return -1;
        else if (left.damage < right.damage)
          return 1;

        if (left.potion > right.potion)
          return -1;
        else if (left.potion < right.potion)
          return 1;

        return 0;
      }
    }

    /// <summary>
    /// Works like DamageSort with the keys swapped: potion decides first, then damage, both from
    /// high to low.
    /// </summary>
    public class PotionSort : IComparer<Ranking>
    {
      public int Compare(Ranking left, Ranking right)
      {
        if (left.potion > right.potion)
          return -1;
        else if (left.potion < right.potion)
          return 1;

        if (left.damage > right.damage)
          return -1;
        else if (left.damage < right.damage)
          return 1;

        return 0;
      }
    }

    public Dictionary<Int32, Logic.NConfig.UserView.Info> DamageRankerTree = new Dictionary<Int32, Logic.NConfig.UserView.Info>();
    public Dictionary<Int32, Logic.NConfig.UserView.Info> PotionRankerTree = new Dictionary<Int32, Logic.NConfig.UserView.Info>();

    public class TReviveLimit
    {
      public Boolean Use;
      public Int32 RemainCount;
    }
    private TReviveLimit reviveLimit = new TReviveLimit();
    public TReviveLimit ReviveLimit { get { return reviveLimit; } }

    /// <summary>
    /// Both request flags start true, so the first check after construction asks for gauge data.
    /// </summary>
    public Boolean IsRequestMultiBossGauge = true;
    public Boolean IsRequestSumHPGauge = true;

    public Expedition()
    {
      DevOpen = false;
      PlayingExpeditionFlyIndex = 0;
      enterSend = false;
    }

    public Boolean DevOpen { get; set; }
    public Boolean enterSend { get; set; }
    public Int32 PlayingExpeditionFlyIndex { get; set; }
    public Int32 ModeIndex { get; set; }

    /// <summary>
    /// Unlike Close, this also empties the two ranker maps, and it leaves the dungeon map alone.
    /// </summary>
    public void ClearRanking()
    {
      rankingTree.Clear();
      rankingList.Clear();
      DamageRankerTree.Clear();
      PotionRankerTree.Clear();
    }

    /// <summary>
    /// A new character number adds the given object to both the map and the list. A known one keeps
    /// the stored object and copies in only damage and potion, so the name and sort fields keep
    /// their first values.
    /// </summary>
    public void InsertAndUpdate(Ranking ranking)
    {
      Ranking node = null;

      Boolean success = rankingTree.TryGetValue(ranking.charNo, out node);
      if (!success)
      {
        rankingTree.Add(ranking.charNo, ranking);
        rankingList.Add(ranking);
        return;
      }

      node.damage = ranking.damage;
      node.potion = ranking.potion;
    }

    public Ranking Search(Int64 charNo)
    {
      Ranking ret = null;
      rankingTree.TryGetValue(charNo, out ret);
      return ret;
    }

    /// <summary>
    /// Does not touch the ranker maps or the revive limit.
    /// </summary>
    public void Close()
    {
      DevOpen = false;

      ExpeditionDungeonTree.Clear();
      rankingTree.Clear();
      rankingList.Clear();
    }

    public void Deserialize(AReader reader)
    {
      Boolean waitSuccess = true;
      Boolean isSuccess = false;

      Byte count;
      // The dungeon count is a single byte, so one packet holds at most 255 dungeons.
      isSuccess = reader.Read(out count);
      Trace.Assert(waitSuccess == isSuccess);

      ExpeditionDungeonTree.Clear();

      for (Byte i = 0; i < count; ++i)
      {
        ExpeditionDungeon fake = new ExpeditionDungeon();
        isSuccess = reader.Read(out fake.index);
        Trace.Assert(waitSuccess == isSuccess);
        isSuccess = reader.Read(out fake.success);
        Trace.Assert(waitSuccess == isSuccess);

        // Keyed by dungeon index, and Add throws if an index repeats within one packet.
        ExpeditionDungeonTree.Add(fake.index, fake);
      }

      Boolean limit;
      isSuccess = reader.Read(out limit);
      reviveLimit.Use = limit;
      // The remaining count is reset before the optional read, so a packet with no limit never
      // leaves an old count behind; the count is on the wire only when the limit flag is true.
      reviveLimit.RemainCount = 0;
      if (limit)
      {
        Int32 remain;
        isSuccess = reader.Read(out remain);
        reviveLimit.RemainCount = remain;
      }
    }
  }
}
