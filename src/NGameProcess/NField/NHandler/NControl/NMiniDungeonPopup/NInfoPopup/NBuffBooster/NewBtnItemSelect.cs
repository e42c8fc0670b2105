/*
 * Selects or deselects a buff booster entry in the BuffBooster section of the new mini dungeon
 * popup's info screen. It maintains that section's selectBuffCost, selectBuffHotTimeCost and
 * affordability marks. The clicked entry comes from the shared UI Temp component, and its
 * selection is held through IsActive and SetState. Each change adds or removes the entry's Cost,
 * and also its HotTimeCost while key 4008 is in the HotTime ValueTree. Every booster in the
 * BuffBooster table is then rechecked against the account cash left after the current selection.
 */
using NBase.NObject;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using NGameObject.NObject;
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuffBooster
{
  public class NewBtnItemSelect : IHandler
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
      NewBuffBoosterItem temp = UIBase.NComponent.Static.Instance.Temp as NewBuffBoosterItem;
      // Only a shown DisableObject blocks the click. This handler only sets DisableObject on
      // unselected entries, so it never blocks deselection itself.
      if (temp.DisableObject.activeSelf)
        return;
      Field field = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NControl.NewMiniDungeonPopup control = field.NewMiniDungeonPopup.Control;
      NewBuffBooster buffBooster = control.InfoPopup.BuffBooster;
      // Without a built BuffList there is nothing to recheck, so the click is dropped before the
      // entry's state changes.
      if (buffBooster.BuffList == null)
        return;
      if (temp.IsActive)
      {
        temp.SetState(false, true);
        int key = 4008;
        // The hot time total is only adjusted while key 4008 is present; outside it, only
        // selectBuffCost moves.
        if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
        {
          buffBooster.selectBuffHotTimeCost -= temp.HotTimeCost;
          buffBooster.selectBuffCost -= temp.Cost;
        }
        else
          buffBooster.selectBuffCost -= temp.Cost;
        Dictionary<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> indexContainer = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;
        foreach (KeyValuePair<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> keyValuePair in indexContainer)
        {
          ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight binaryFlyweight = keyValuePair.Value;
          ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight pair = binaryFlyweight.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;
          // Table indexes start at 1 while BuffList starts at 0, so booster 1 maps to BuffList[0].
          int index = (int) binaryFlyweight.Index - 1;
          if (null != (UnityEngine.Object) buffBooster.BuffList[index])
          {
            // For example, cash 1000 and selectBuffHotTimeCost 400 during hot time leave 600.
            long num = Logic.Static.Entity.Account.Cash - buffBooster.selectBuffCost;
            if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
              num = Logic.Static.Entity.Account.Cash - buffBooster.selectBuffHotTimeCost;
            // Deselecting only frees cash, so unselected entries whose table Cost now fits are
            // re-enabled; selected entries are left alone.
            if (binaryFlyweight.Logic.Cost <= num && !buffBooster.BuffList[index].IsActive)
              buffBooster.BuffList[index].DisableObject.SetActive(false);
          }
        }
      }
      else
      {
        temp.SetState(true, true);
        // The newly selected entry's description is shown in the section.
        buffBooster.DescOn(temp.TextDesc);
        int key = 4008;
        if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
        {
          buffBooster.selectBuffHotTimeCost += temp.HotTimeCost;
          buffBooster.selectBuffCost += temp.Cost;
        }
        else
          buffBooster.selectBuffCost += temp.Cost;
        Dictionary<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> indexContainer = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;
        foreach (KeyValuePair<ushort, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight> keyValuePair in indexContainer)
        {
          ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight binaryFlyweight = keyValuePair.Value;
          ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight pair = binaryFlyweight.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;
          int index = (int) binaryFlyweight.Index - 1;
          if (null != (UnityEngine.Object) buffBooster.BuffList[index])
          {
            long num = Logic.Static.Entity.Account.Cash - buffBooster.selectBuffCost;
            if (Logic.Static.HotTime.ValueTree.ContainsKey(key))
              num = Logic.Static.Entity.Account.Cash - buffBooster.selectBuffHotTimeCost;
            // Selecting only lowers remaining cash, so unselected entries whose table Cost now
            // exceeds it are disabled. For example, with 600 left, a 700-cost booster is disabled.
            // The clicked entry is now active, so it is skipped.
            if (binaryFlyweight.Logic.Cost > num && !buffBooster.BuffList[index].IsActive)
              buffBooster.BuffList[index].DisableObject.SetActive(true);
          }
        }
      }
    }
  }
}
