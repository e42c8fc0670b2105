/*
 * Prepares and shows the purchase confirmation for the in-game buy buff popup. It first counts the
 * entries whose Active object is shown and stops with a notice if there are none. Otherwise it
 * rebuilds the confirm popup's EnterData, cost totals and icon row from scratch, walking BuffList
 * in order so that icon n mirrors entry n. It then writes the totals to the cost texts and shows
 * the confirm popup. The nested confirm handler later sends this EnterData.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NMiniDungeon;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup
{
  public class Confirm : IHandler
  {
    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      NGameObject.NControl.MiniDungeonInGameBuyBuffPopup control = NGameObject.NObject.Static.Instance.Field.MiniDungeonInGameBuyBuffPopup.Control;
      NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.MiniDungeonInGameBuyBuffConfirmPopup buffConfirmPopup = control.BuyBuffConfirmPopup;
      int num1 = 0;
      foreach (NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem buff in control.BuffList)
      {
        if (buff.Active.activeSelf)
          ++num1;
      }
      if (num1 == 0)
      {
        SystemMessage.Notify("MiniDungeonInGameBuyBuffPopupNotSelect");
      }
      else
      {
        // EnterData and both totals are reused across opens, so they are reset before summing;
        // otherwise a second confirm would add to the first.
        QA_InGameBuyBuff.Data enterData = buffConfirmPopup.EnterData;
        enterData.Clear();
        buffConfirmPopup.TotalCost = 0L;
        buffConfirmPopup.TotalHotTimeCost = 0L;
        // All icons are hidden first, including any beyond BuffList's length, which the loop below
        // never reaches.
        foreach (UIBase.NComponent.CUISprite buffIconSprite in buffConfirmPopup.BuffIconSpriteList)
          buffIconSprite.gameObject.SetActive(false);
        int key = 4008;
        int num2 = 0;
        // num2 advances for every entry, selected or not, so BuffIconSpriteList needs at least as
        // many sprites as BuffList. For example, with entries at positions 0 and 2 selected, icons
        // 0 and 2 show and icon 1 stays hidden.
        foreach (NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem buff in control.BuffList)
        {
          NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem buffBoosterItem = buff;
          if (buffBoosterItem.Active.activeSelf)
          {
            enterData.BuffBoosterIndexList.Add((int) buffBoosterItem.ClientBuffBoosterFly.Index);
            // As in BuffBoosterItem, the hot time total only grows while key 4008 is present.
            if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
            {
              buffConfirmPopup.TotalHotTimeCost += buffBoosterItem.HotTimeCost;
              buffConfirmPopup.TotalCost += buffBoosterItem.Cost;
            }
            else
              buffConfirmPopup.TotalCost += buffBoosterItem.Cost;
            buffConfirmPopup.BuffIconSpriteList[num2].gameObject.SetActive(true);
            buffConfirmPopup.BuffIconSpriteList[num2].SetSprite(buffBoosterItem.ClientBuffBoosterFly.BigIconName, false);
            ++num2;
          }
          else
          {
            buffConfirmPopup.BuffIconSpriteList[num2].gameObject.SetActive(false);
            ++num2;
          }
        }
        buffConfirmPopup.TextCashCost.SetText(buffConfirmPopup.TotalCost.ToString(), false);
        buffConfirmPopup.TextCashHotTimeCost.SetText(buffConfirmPopup.TotalHotTimeCost.ToString(), false);
        // The hot time origin text receives the normal total, the same value as TextCashCost.
        buffConfirmPopup.TextCashHotTimeOriginCost.SetText(buffConfirmPopup.TotalCost.ToString(), false);
        // Only the hot time case switches views here; outside it, HotTimeObject and NormalObject
        // keep whatever state they already had.
        if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
        {
          buffConfirmPopup.HotTimeObject.SetActive(true);
          buffConfirmPopup.NormalObject.SetActive(false);
        }
        buffConfirmPopup.gameObject.SetActive(true);
      }
    }
  }
}
