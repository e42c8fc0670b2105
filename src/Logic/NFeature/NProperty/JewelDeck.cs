/*
 * Models the jewel deck as pages sorted by index, each with three slots that can hold an item.
 * Deserialize reads the active page number, the count of extra pages and the saved pages with
 * their slot items. It then creates empty pages up to the default count plus the extra count and
 * picks the active page. Insert, Remove and GetSlot change or read single slots. ExpandPageCount
 * adds missing pages after the expansion count grows.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;
using UnityEngine;
using static Logic.NConfig.Static;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NItem;
using Logic.NSystem;
using Trace = Swift.Infra.Trace;
using Random = System.Random;

namespace Logic.NFeature.NProperty
{
  public class JewelDeck
  {
    #region Members

    /// <summary>
    /// Keys are page numbers; the SortedDictionary keeps iteration and Serialize in ascending page
    /// order.
    /// </summary>
    private SortedDictionary<UInt16, Page> pageTree = new SortedDictionary<UInt16, Page>();

    #endregion

    #region Property

    public SortedDictionary<UInt16, Page> PageTree
    {
      get { return this.pageTree; }
    }

    /// <summary>
    /// Null until Deserialize or SetActivePage finds a matching page, and again after
    /// ClearActivePage.
    /// </summary>
    public Page ActivePage { get; private set; }

    public Int32 TotalPage
    {
      get { return pageTree.Count; }
    }

    #endregion

    public class Slot
    {
      #region Members

      public Page page;
      public Byte offset;
      public Item item;

      #endregion
    }

    public class Page
    {
      #region Members

      public Byte index;
      public SortedDictionary<UInt16, Slot> slotTree = new SortedDictionary<UInt16, Slot>();

      #endregion

      #region Constructor

      public Page()
      {
        // Every page starts with slots at offsets 0, 1 and 2, each with a null item, so lookups
        // for those offsets never miss.
        for (Byte i = 0; i < 3; ++i)
        {
          Slot mySlot = new Slot();
          mySlot.page = this;
          mySlot.offset = i;
          mySlot.item = null;
          slotTree.Add(i, mySlot);
        }
      }

      #endregion

      #region Methods

      /// <summary>
      /// The index is cast to ushort, so a negative value wraps around and finds no slot, returning
      /// null.
      /// </summary>
      public Slot GetSlot(Int32 i)
      {
        JewelDeck.Slot ret = null;
        slotTree.TryGetValue((ushort)i, out ret);
        return ret;
      }

      #endregion
    }

    #region Methods

    public void Clear()
    {
      for (Byte index = 0; index < pageTree.Count; ++index)
        pageTree[index].slotTree.Clear();

      pageTree.Clear();
    }

    /// <summary>
    /// Creates the page or the slot when missing, then overwrites the slot's item, so a second
    /// insert at the same place replaces the first item.
    /// </summary>
    public void Insert(Byte pageIndex, Byte slotOffset, Item item)
    {
      Page page;
      if (!pageTree.TryGetValue(pageIndex, out page))
      {
        page = new Page();

        pageTree.Add(pageIndex, page);
      }

      Slot slot;
      if (!page.slotTree.TryGetValue(slotOffset, out slot))
      {
        slot = new Slot();

        page.slotTree.Add(slotOffset, slot);
      }

      slot.offset = slotOffset;
      slot.item = item;
      slot.page = page;
    }

    public JewelDeck.Slot Remove(Byte pageIndex, Byte slotOffset)
    {
      Page page;
      if (!pageTree.TryGetValue(pageIndex, out page))
        return null;

      Slot slot;
      if (!page.slotTree.TryGetValue(slotOffset, out slot))
        return null;

      // cosmos에 넣지 않고 메모리상에서만 제거 해주기위해 item을 null로 만들어준다.
      // 클라에선 서버에다 pageIndex와 slotOffset만 알려주고 그것을 받아서 제거하기 때문에 제거된 Item에 대한 번호는 불필요하다.
      slot.item = null;

      return slot;
    }

    /// <summary>
    /// 단순히 게임서버와 완전한 동기화를 시키기위해 클라이언트에서만 Active 페이지 설정
    /// </summary>
    /// <param name="pageIndex"> 페이지 번호 </param>
    public void SetActivePage(Byte pageIndex)
    {
      Page page;
      if (!pageTree.TryGetValue(pageIndex, out page))
        return;

      ActivePage = page;
    }

    // 보석덱 페이지를 해제 할때 보석덱 리스트 패킷을 받기 전에 사용해주기 위해.
    public void ClearActivePage()
    {
      ActivePage = null;
    }

    /// <summary>
    /// Only adds pages: with a total of 5 it makes sure pages 0 to 4 exist and leaves both existing
    /// pages and higher ones alone.
    /// </summary>
    public void ExpandPageCount(Int32 expansionPageCount)
    {
      var activePageCount = NLogic.Jewel.DefaultPageCount + expansionPageCount;

      for (UInt16 pageIndex = 0; pageIndex < activePageCount; ++pageIndex)
      {
        if( pageTree.ContainsKey(pageIndex))
          continue;

        Page page = new Page();
        page.index = (byte)pageIndex;
        pageTree.Add(pageIndex, page);
      }
    }

    public Slot GetSlot(Byte pageIndex, Byte slotoffset)
    {
      Page page;
      if (!pageTree.TryGetValue(pageIndex, out page))
        return null;

      Slot slot;
      if (!page.slotTree.TryGetValue(slotoffset, out slot))
        return null;

      return slot;
    }

    public void Deserialize(AReader reader)
    {
      Debug.Log("  - - Deserialize \n");
      Boolean isSuccess = false;

      Int32 pageIndex;
      // Stream order is the active page number, the extra page count, the saved page count, then
      // for each page its number, its item count and its slot and item pairs.
      isSuccess = reader.Read(out pageIndex); Logic.NSystem.Static.Trace.Assert(isSuccess, string.Empty);
      Byte packetExpansionPageCount;
      isSuccess = reader.Read(out packetExpansionPageCount); Logic.NSystem.Static.Trace.Assert(isSuccess, string.Empty);
      Int32 saveCount = -1;
      isSuccess = reader.Read(out saveCount); Logic.NSystem.Static.Trace.Assert(isSuccess, string.Empty);
      for (Int32 j = 0; j < saveCount; ++j)
      {
        Byte pageNum;
        reader.Read(out pageNum); Logic.NSystem.Static.Trace.Assert(isSuccess, string.Empty);

        Page page = new Page();
        page.index = pageNum;

        // A saved page whose number matches the active number becomes the active page at once.
        if (pageNum == pageIndex)
          ActivePage = page;

        pageTree.Add(pageNum, page);

        Int32 count;
        reader.Read(out count); Logic.NSystem.Static.Trace.Assert(isSuccess, string.Empty);

        for (Int32 k = 0; k < count; ++k)
        {
          Byte slotNum;
          reader.Read(out slotNum); Logic.NSystem.Static.Trace.Assert(isSuccess, string.Empty);

          Slot slot = null;
          // Item's constructor reads its own data from the same reader, so each slot number is
          // followed by that item's bytes.
          if (page.slotTree.TryGetValue(slotNum, out slot))
            slot.item = new Item(reader);
          else
            Trace.Assert(false);
        }
      }
      
      // Pages not in the packet but within the default plus extra range are created empty, so
      // every usable page exists even when nothing is saved on it.
      var activeCount = NLogic.Jewel.DefaultPageCount + packetExpansionPageCount;

      for (Int32 pageNum = 0; pageNum < activeCount; ++pageNum)
      {
        Page page;
        if (!pageTree.TryGetValue((ushort)((byte)pageNum), out page))
        {
          page = new Page();
          page.index = (byte)pageNum;
          pageTree.Add((ushort)((Byte)pageNum), page);
        }
      }

      Page myPage;
      // A value of -1 means no active page. Otherwise, if the active page was not among the saved
      // pages, it is taken from the empty pages made above.
      if (pageIndex != -1 && ActivePage == null)
        if (pageTree.TryGetValue((UInt16)pageIndex, out myPage))
          ActivePage = myPage;
    }

    public void Serialize(XmlWriter xmlWriter)
    {
      using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this))
      {
        foreach (var pair in pageTree)
        {
          // Each page key is written, then each of its slot keys, followed by the slot's item only
          // when one is present.
          formatter.Write("page", pair.Key);

          foreach (var subPair in pair.Value.slotTree)
          {
            formatter.Write("slot", subPair.Key);
            if (subPair.Value.item != null)
              subPair.Value.item.Serialize(xmlWriter);
          }
        }
      }
    }

    #endregion
  }
}
