/*
 * A row in the auction sell-registration list that shows a registered item in one of three states:
 * time remaining, withdraw, or sale-money withdraw. Each state shows one of three objects and
 * gives the row's SlotButton a different handler. The withdraw handlers are built from AuctionItem
 * when the state method runs, so AuctionItem must be set before OnWithdrawItem or
 * OnItemSellDetermine is called. SetRemainTime only builds and returns the text and moves the time
 * icon; placing the text is left to the caller.
 */
using System.Collections.Generic;
using NGameProcess.NField.NHandler.NControl.NAuction;
using NGameProcess.NField.NHandler.NControl.NAuction.NSell;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl.NAuction
{
  public class RegistSellItem : UIBase.NObject.ListItem
  {
    public CUISprite ItemIcon;
    public CUISprite ItemGrade;
    public CUIText ItemName;
    public CUIText StackCount;
    
    public CUIText RemainTimeText;

    public CUIText Price;

    public CUIText AbilitySingle;
    public CUISprite AbilitySingleIcon;

    public GameObject AbilityDouble;
    public List<CUIText> AbilityDoubleTextList;
    public List<CUISprite> AbilityDoubleIconList;
    public CUIText StarforceUpgrade;

    public GameObject RemainTime;
    public GameObject ItemWithdraw;
    public GameObject ItemSellDetermine;

    public GameObject TimeIcon;

    public CUIItemIcon Label;

    /// <summary>
    /// 대기중일때.
    /// </summary>
    public GameObject RegistWait;
    public GameObject Remark;

    public Logic.NFeature.NProperty.Auction.AuctionItem AuctionItem
    {
      get;
      set;
    }

    protected override void Awake()
    {
      base.Awake();
    }

    public override void Clear()
    {
      this.ItemIcon.Clear();
      this.AbilitySingle.Disable();
      this.AbilityDouble.SetActive(false);
      this.Label.Disable();
    }


    /// <summary>
    /// Any positive hour fills the localized hour format with the number and puts the icon at x 0.
    /// Zero or less uses the one-hour message and shifts the icon to x -10. The icon's z is kept in
    /// both cases.
    /// </summary>
    public string SetRemainTime(int hour)
    {
      string tradeTime = string.Empty;

      if(0 < hour)
      {
        string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Auction_TradeItemReminaHour");
        tradeTime = string.Format(text, hour);
        this.TimeIcon.transform.localPosition = new Vector3(0, 0, this.TimeIcon.transform.localPosition.z);
      }
      else
      {
        tradeTime = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIAuction_SellTradeItemTimeLengthOneHour");
        this.TimeIcon.transform.localPosition = new Vector3(-10, 0, this.TimeIcon.transform.localPosition.z);
      }

      return tradeTime;
    }

    public void OnSellRegistItem()
    {
      this.RemainTime.SetActive(true);
      this.ItemSellDetermine.SetActive(false);
      this.ItemWithdraw.SetActive(false);
      this.SlotButton.Handler = new SelectSellRegestSlot();
    }

    public void OnWithdrawItem()
    {
      this.RemainTime.SetActive(false);
      this.ItemSellDetermine.SetActive(false);
      this.ItemWithdraw.SetActive(true);


      this.SlotButton.Handler = new SellItemWithDrawButton(this.AuctionItem);
    }

    public void OnItemSellDetermine()
    {
      this.RemainTime.SetActive(false);
      this.ItemSellDetermine.SetActive(true);
      this.ItemWithdraw.SetActive(false);
      this.SlotButton.Handler = new SellMoneyWithdrawButton(this.AuctionItem);
    }
  }
}
