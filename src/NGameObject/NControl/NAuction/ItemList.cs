/*
 * An auction item row showing an item's name, icon, star count, option labels, ceiling and
 * declining prices with arrows, and one of three visual states. Initialize hides both price
 * arrows. SetLowAndHigh then turns on only the arrows whose price is nonzero, formats both prices,
 * and shrinks either label's font until it fits a width of 92. Last, it moves the down arrow to
 * the left of its label. SetActive picks the active, basic or empty look and, for active and
 * empty, swaps the arrow sprites and price colors.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using System.Collections.Generic;
using NGameProcess.NField.NFunction.NAuction.NCommon;
using static Logic.NFeature.NProperty.Auction;

namespace NGameObject.NControl.NAuction
{
  public class ItemList : UIListItem
  {
    public GameObject BasicObject;
    public GameObject ActiveObject;
    public GameObject EmptyObject;

    public CUIText ItemName;
    public CUISprite ItemIcon;
    public CUISprite ItemGrade;
    
    public GameObject StarforceUpgrade;
    public CUIText StarforceCount;

    public CUIText AbilitySingle;
    public CUISprite AbilitySingleIcon;

    public GameObject AbilityDouble;
    public List<CUIText> AbilityDoubleTextList;
    public List<CUISprite> AbilityDoubleIconList;

    public CUIText Job;

    public GameObject OptionLable1;
    public GameObject OptionLable2;

    public CUIText Desc;
    public List<CUIText> DescList;

    public CUIText MaxPrice;
    public CUIText MinPrice;
    public CUIText RemainTime;
    public CUIText Count;

    public GameObject CeilingObject;
    public GameObject DecliningObject;
    public CUISprite CeilingIcon;

    public CUISprite DecliningIcon;
    private float? decliningIconBaseX;

    public CUIText CeilingPrice;
    public CUIText DecliningPrice;

    public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight;
    

    public ItemList.EType type;
    public int count;
    public int level;
    public int starforce;
    public long maxPrice;
    public long minPrice;
    public int grade;
    public SellItemSummary summaryItem;
    public AuctionItem auctionItem;


    public enum EType
    {
      summary,
      detail,
    }

    public CUIItemIcon Label;


    /// <summary>
    /// Active rows use the full red and blue price colors and empty rows the muted pair; only
    /// SetActive applies them.
    /// </summary>
    public readonly Color32 ACTIVEHIGHTPRICE = new Color32(255, 0, 0, 255);
    public readonly Color32 ACTIVELOWPRICE = new Color32(0, 84, 223, 255);
    public readonly Color32 EMPTYHIGHTPRICE = new Color32(171, 119, 119, 255);
    public readonly Color32 EMPTYLOWPRICE = new Color32(110, 136, 176, 255);

    public ItemList()
      : base()
    {
    }

    /// <summary>
    /// Hides both price arrows; SetLowAndHigh turns each one back on only for a nonzero price.
    /// </summary>
    public void Initialize()
    {
      this.CeilingObject.SetActive(false);
      this.DecliningObject.SetActive(false);
    }
    public void Clear()
    {
      this.AbilitySingle.Disable();
      this.AbilityDouble.SetActive(false);
    }

    /// <summary>
    /// Zero or less hides the star display. At or above the item's upgrade max level the count
    /// reads M in red, and below it the number shows in black. With a max of 15, a value of 14
    /// shows 14, while 15 or 16 show M.
    /// </summary>
    public void SetStarforce(int starforce, Logic.NFeature.Item item)
    {
      if(0 >= starforce)
      {
        this.StarforceUpgrade.SetActive(false);
        return;
      }
      this.StarforceUpgrade.SetActive(true);

      if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= starforce)
      {
        this.StarforceCount.SetText("M");
        this.StarforceCount.SetColor(UIBase.ReferenceCollection.FontColor.RED);
        return;
      }
      this.StarforceCount.SetText(starforce.ToString());
      this.StarforceCount.SetColor(UIBase.ReferenceCollection.FontColor.BLACK);
    }

    /// <summary>
    /// One label fills the single Desc text under OptionLable1. Two or more fill DescList in order
    /// under OptionLable2, each with the same localized format. An empty list returns without
    /// changing anything.
    /// </summary>
    public void SetDesc(List<LabelInfo> labelList)
    {
      int count = labelList.Count;
      if(1 == count)
      {
        this.OptionLable1.SetActive(true);
        this.OptionLable2.SetActive(false);

        LabelInfo info = labelList[0];
        string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIAuction_OptionLabel");
        text = string.Format(text, info.Label, info.Value);
        this.Desc.SetText(text);
        return;
      }
      else if(1 < count)
      {
        this.OptionLable1.SetActive(false);
        this.OptionLable2.SetActive(true);

        int index = 0;
        foreach(CUIText text in this.DescList)
        {
          // Labels beyond the DescList length are not shown, and text slots beyond the label count
          // keep their previous text.
          if(labelList.Count <= index)
          {
            continue;
          }
          LabelInfo info = labelList[index++];
          string temp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIAuction_OptionLabel");
          temp = string.Format(temp, info.Label, info.Value);
          text.SetText(temp);
        }
        return;
      }
    }

    /// <summary>
    /// Active, or inactive with at least one item, shows the active or the basic object; inactive
    /// with zero or fewer items shows the empty object. Only the active and empty cases set arrow
    /// sprites and price colors, so the basic state keeps whichever set was applied last.
    /// </summary>
    public void SetActive(bool active, int itemCount = 0)
    {
      if(active)
      {
        this.CeilingIcon.SetSprite("auction_up_arrow02");
        this.DecliningIcon.SetSprite("aution_down_arrow02");
        this.CeilingPrice.SetColor(ACTIVEHIGHTPRICE);
        this.DecliningPrice.SetColor(ACTIVELOWPRICE);

        this.ActiveObject.SetActive(true);
        this.BasicObject.SetActive(false);
        this.EmptyObject.SetActive(false);
        return;
      }

      if(!active)
      {
        if(0 < itemCount)
        {
          this.ActiveObject.SetActive(false);
          this.BasicObject.SetActive(true);
          this.EmptyObject.SetActive(false);
          return;
        }

        this.CeilingIcon.SetSprite("auction_up_arrow");
        this.DecliningIcon.SetSprite("aution_down_arrow");
        this.CeilingPrice.SetColor(EMPTYHIGHTPRICE);
        this.DecliningPrice.SetColor(EMPTYLOWPRICE);

        this.ActiveObject.SetActive(false);
        this.BasicObject.SetActive(false);
        this.EmptyObject.SetActive(true);
        return;
      }
    }


    /// <summary>
    /// Arrows are only switched on here, never off, so a zero price leaves its arrow as Initialize
    /// or an earlier call left it.
    /// </summary>
    public void SetLowAndHigh(ulong low, ulong high)
    {
      int arrowRLeftMargin = 15;
      int ceilingPriceMaxWidth = 92;
      if(0 < high)
      {
        this.CeilingObject.SetActive(true);
      }
      if(0 < low)
      {
        this.DecliningObject.SetActive(true);
      }

      string downPrice = NGameProcess.NField.NFunction.Common.FormatMoneyType(low);
      string upPrice = NGameProcess.NField.NFunction.Common.FormatMoneyType(high);
      // Both widths are set to 2 before the text is written, and the width read after SetText is
      // what gets compared with the 92 limit.
      this.DecliningPrice.Label.width = 2;
      this.CeilingPrice.Label.width = 2;
      this.DecliningPrice.SetText(downPrice, true);
      this.CeilingPrice.SetText(upPrice, true);
      
      if(ceilingPriceMaxWidth < this.CeilingPrice.Label.width)
      {
        // Steps the font down one size per pass and re-measures with AssumeNaturalSize, stopping
        // once the label is at most 92 wide or the size reaches 1. The first pass reapplies the
        // current size, so size 20 at width 110 tries 20, then 19, then 18.
        for(int fontSize = this.CeilingPrice.Label.fontSize; 0 < fontSize; fontSize--)
        {
          if(this.CeilingPrice.Label.width <= ceilingPriceMaxWidth)
          {
            break;
          }
          this.CeilingPrice.Label.fontSize = fontSize;
          this.CeilingPrice.Label.AssumeNaturalSize();
        }
      }

      if(ceilingPriceMaxWidth < this.DecliningPrice.Label.width)
      {
        for(int fontSize = this.DecliningPrice.Label.fontSize; 0 < fontSize; fontSize--)
        {
          if(this.DecliningPrice.Label.width <= ceilingPriceMaxWidth)
          {
            break;
          }
          this.DecliningPrice.Label.fontSize = fontSize;
          this.DecliningPrice.Label.AssumeNaturalSize();
        }
      }

      // Moves the down arrow left by the label width plus a 15 margin; each call measures from
      // the arrow's first recorded position.
      if(!this.decliningIconBaseX.HasValue)
      {
        this.decliningIconBaseX = this.DecliningIcon.transform.localPosition.x;
      }
      // With a recorded x of 0 and a label 80 wide, the arrow lands at -95 on every call.
      float adjustX = this.decliningIconBaseX.Value - this.DecliningPrice.Label.width - arrowRLeftMargin;
      this.DecliningIcon.transform.localPosition = new UnityEngine.Vector3(adjustX , this.DecliningIcon.transform.localPosition.y, this.DecliningIcon.transform.localPosition.z);
    }
  }
}
