/*
 * Selects or deselects one buff booster entry in the in-game buy buff popup and keeps the popup's
 * running totals and affordability marks in step. The clicked entry comes from the shared UI Temp
 * component, and its Active and Basic objects are swapped. Its Cost, and also its HotTimeCost
 * while the HotTime ValueTree contains key 4008, is added to or subtracted from selectBuffCost and
 * selectBuffHotTimeCost. After each change, every booster in the BuffBooster table is rechecked
 * against the account cash left after the current selection. The popup's Confirm handler later
 * counts entries whose Active object is on.
 */
using NBase.NObject;
using NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup;
using NGameObject.NObject;
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup
{
  public class BuffBoosterItem : IHandler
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
      NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem temp = UIBase.NComponent.Static.Instance.Temp as NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem;
      // Entries whose ApplyingObject or DisableObject is shown ignore clicks, before any state
      // changes.
      if (temp.ApplyingObject.activeSelf || temp.DisableObject.activeSelf)
        return;
      Field field = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NControl.MiniDungeonInGameBuyBuffPopup control = field.MiniDungeonInGameBuyBuffPopup.Control;
      Logic.NFeature.User user = Logic.Static.Entity.User;
      // Without a built BuffList there is nothing to recheck, so the click is dropped before the
      // entry's objects change.
      if (control.BuffList == null)
        return;
      if (temp.Active.activeSelf)
      {
        temp.Active.SetActive(false);
        temp.Basic.SetActive(true);
        int key = 4008;
        // The hot time total is only adjusted while key 4008 is present; outside it, only
        // selectBuffCost moves.
        if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
        {
          control.selectBuffHotTimeCost -= temp.HotTimeCost;
          control.selectBuffCost -= temp.Cost;
        }
        else
          control.selectBuffCost -= temp.Cost;
        Dictionary<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> indexContainer = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;
        foreach (KeyValuePair<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> keyValuePair in indexContainer)
        {
          ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight binaryFlyweight = keyValuePair.Value;
          ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight pair = binaryFlyweight.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;
          // Table indexes start at 1 while BuffList is zero-based, so booster index 3 maps to
          // BuffList[2].
          int index = (int) binaryFlyweight.Index - 1;
          if (null != (UnityEngine.Object) control.BuffList[index])
          {
            // Remaining cash uses the hot time total when key 4008 is present, otherwise the
            // normal total; for example, cash 500 with selectBuffCost 300 leaves 200.
            long num = Logic.Static.Entity.Account.Cash - control.selectBuffCost;
            if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
              num = Logic.Static.Entity.Account.Cash - control.selectBuffHotTimeCost;
            // Deselecting only frees cash, so this branch only clears DisableObject on unselected,
            // Basic-shown entries whose table Cost now fits. For example, with 200 left, a booster
            // costing 150 becomes clickable again.
            if (binaryFlyweight.Logic.Cost <= num && !control.BuffList[index].Active.activeSelf && control.BuffList[index].Basic.activeSelf)
              control.BuffList[index].DisableObject.SetActive(false);
          }
        }
      }
      else
      {
        // Selecting also shows the entry's description in the popup.
        temp.Active.SetActive(true);
        temp.Basic.SetActive(false);
        control.DescOn(temp.TextDesc);
        int key = 4008;
        if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
        {
          control.selectBuffHotTimeCost += temp.HotTimeCost;
          control.selectBuffCost += temp.Cost;
        }
        else
          control.selectBuffCost += temp.Cost;
        Dictionary<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> indexContainer = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;
        foreach (KeyValuePair<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> keyValuePair in indexContainer)
        {
          ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight binaryFlyweight = keyValuePair.Value;
          ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight pair = binaryFlyweight.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;
          int index = (int) binaryFlyweight.Index - 1;
          if (null != (UnityEngine.Object) control.BuffList[index])
          {
            long num = Logic.Static.Entity.Account.Cash - control.selectBuffCost;
            if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
              num = Logic.Static.Entity.Account.Cash - control.selectBuffHotTimeCost;
            // Selecting only lowers remaining cash, so this branch only shows DisableObject on
            // unselected entries whose table Cost now exceeds it. For example, with 100 left, a
            // booster costing 150 is disabled. The clicked entry is skipped because its Active
            // object is now on.
            if (binaryFlyweight.Logic.Cost > num && !control.BuffList[index].Active.activeSelf && control.BuffList[index].Basic.activeSelf)
              control.BuffList[index].DisableObject.SetActive(true);
          }
        }
      }
    }
  }
}
