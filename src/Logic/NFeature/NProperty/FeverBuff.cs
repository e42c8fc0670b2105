/*
 * Tracks the fever gauge: a point value, a map of provided buffs keyed by their table index, and
 * the fever mode flags with the tick at which the mode started. Deserialize reads the point and a
 * list of buff indices. It resolves each index against the fever buff table and adds the found
 * ones to the map. Serialize writes the point and each buff index to XML.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections.Generic;
using System.Xml;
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
  public class FeverBuff
  {
    #region 프로퍼티

    private Dictionary<UInt16, Data> tree = new Dictionary<UInt16, Data>();

    #endregion

    public class Data
    {
      #region 프로퍼티

      public NTable.NFlyweight.NBattle.FeverBuff.Flyweight Flyweight { get; set; }
      public Boolean Provide { get; set; }

      #endregion
    }

    #region 프로퍼티

    public Int32 Point { get; set; }

    //#. DB or Packet Data
    public NTable.NFlyweight.NBattle.FeverBuff.Flyweight ActiveFlyweight { get; set; }

    //#. 피버모드 기간 변수 추가.
    public Boolean FeverMode { get; set; }
    public Boolean FeverMaxMode { get; set; }
    public UInt64 FeverModeStartTick { get; set; }

    public Dictionary<UInt16, Data> Tree
    {
      get { return tree; }
    }

    #endregion

    #region 메서드

    /// <summary>
    /// Resets the mode flags, start tick and map, but leaves Point and ActiveFlyweight as they
    /// were.
    /// </summary>
    public void Clear()
    {
      FeverMode = false;
      FeverMaxMode = false;
      FeverModeStartTick = 0;
      tree.Clear();
    }

    public void Insert(Data data)
    {
      // The key comes from the flyweight's own index, so a second Insert of the same buff throws.
      tree.Add(data.Flyweight.Index.Value, data);
    }

    public void Deserialize(AReader reader)
    {
      Boolean waitSuccess = true;
      Boolean isSuccess = false;

      Int32 point;
      // The point comes before the buff count in the stream, so the order of these reads must
      // match the sender.
      isSuccess = reader.Read(out point);

      Byte readVal = 0;
      isSuccess = reader.Read(out readVal);
      Trace.Assert(waitSuccess == isSuccess);
      Point = point;
      // Entries are added to the existing map without clearing it, so calling Clear first avoids a
      // duplicate-key exception when the same buff arrives again.
      for (UInt16 i = 0; i < readVal; ++i)
      {
        UInt16 index = 0;
        isSuccess = reader.Read(out index);
        Trace.Assert(waitSuccess == isSuccess);

        // An index missing from the table is skipped, but its two bytes have already been read, so
        // the stream stays aligned.
        var flyweight = NTable.NFlyweight.NBattle.FeverBuff.Static.Instance.Container.SearchIndex(index);

        if (flyweight != null)
        {
          Data data = new Data();
          data.Provide = true;
          data.Flyweight = flyweight;
          tree.Add(index, data);

          // With several valid buffs, the last one read becomes the active flyweight.
          ActiveFlyweight = flyweight;
        }
      }
    }

    public void Serialize(XmlWriter xmlWriter)
    {
      using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, null))
      {
        formatter.Write("Point", Point);
        foreach (var pair in tree)
        {
          // Each buff gets its own nested formatter element holding one FeverBuffIndex.
          using (XmlFormatter subFormatter = new XmlFormatter(xmlWriter, this, null))
          {
            subFormatter.Write("FeverBuffIndex", pair.Value.Flyweight.Index.Value);
          }
        }
      }
    }
    #endregion
  }
}
