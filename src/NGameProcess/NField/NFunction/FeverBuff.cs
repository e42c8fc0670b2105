/*
 * Builds the fever buff list panel from the user's FeverBuff property. NewListAllocate adds a Data
 * entry for each table flyweight the user does not yet have, copying Provide from the table and
 * recording a provided one as ActiveFlyweight, then refreshes the panel. UpdateList grows the UI
 * list to the tree's size and fills one item per tree entry, in tree order. Each item gets texts,
 * icon, price and level, one of three states (provided, buyable or locked by player level), a buy
 * handler and a game object name. It then sorts the filled items by flyweight index. All state
 * comes from the shared Static singletons.
 */
using Logic.NFeature.NProperty;
using NGameObject.NControl;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using ClientLogic.Table.NFlyweight.NLanguage;
using Swift.Infra;
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction
{
    //==================================================
    public class FeverBuff
    {
        public FeverBuff()
        {
        }

        /// <summary>
        /// Orders list items by ascending flyweight Index, so an item with Index 5 against one with
        /// Index 3 returns 1 and sorts after it.
        /// </summary>
        private class FeverBuffCompaer : IComparer<NGameObject.NControl.NFeverBuff.FeverBuffListItem>
        {
            public FeverBuffCompaer() { }

            public int Compare(NGameObject.NControl.NFeverBuff.FeverBuffListItem lhs, NGameObject.NControl.NFeverBuff.FeverBuffListItem rhs)
            {
                if (lhs.Flyweight.Index.Value > rhs.Flyweight.Index.Value)
                {
                    return 1;
                }
                else if (lhs.Flyweight.Index.Value < rhs.Flyweight.Index.Value)
                {
                    return -1;
                }
                return 0;
            }
        }

        public static void UpdateList()
        {
            // The panel is not loaded, so there is nothing to fill.
            if (global::NGameObject.NObject.Static.Instance.Field.FeverBuff == null)
            {
                return;
            }
            NGameObject.NControl.FeverBuff control = global::NGameObject.NObject.Static.Instance.Field.FeverBuff.Control;
            Logic.NFeature.NProperty.FeverBuff prop = Logic.Static.Entity.User.FeverBuff;

            // The list only grows: when the tree has 7 entries and the UI has 4, three items are
            // added, and surplus items are left as they are.
            if (control.UIList.ListItem.Count < prop.Tree.Count)
            {
                int addCount = prop.Tree.Count - control.UIList.ListItem.Count;
                UpdateLanguage updateComponent = control.GetComponent<UpdateLanguage>();
                for (int i = 0; i < addCount; i++)
                {
                    UIListItem item = control.UIList.Add(new ListItem(), true);
                    NGameObject.NControl.NFeverBuff.FeverBuffListItem addItem = item.GetComponent<NGameObject.NControl.NFeverBuff.FeverBuffListItem>();
                    // UIFeverBuffList must stay the same length as UIList.ListItem, because the
                    // fill loop below indexes it by position.
                    control.UIFeverBuffList.Add(addItem);
                }
            }

            int visibleIndex = 0;
            foreach (KeyValuePair<ushort, Logic.NFeature.NProperty.FeverBuff.Data> pair in prop.Tree)
            {
                Logic.NFeature.NProperty.FeverBuff.Data data = pair.Value;
                Logic.NTable.NFlyweight.NBattle.FeverBuff.Flyweight flyweight = data.Flyweight;
                NGameObject.NControl.NFeverBuff.FeverBuffListItem item = control.UIFeverBuffList[visibleIndex];

                // The header labels use the probabilities of the first tree entry only.
                if (visibleIndex == 0)
                {
                    string topTextNormal = Language.Static.Instance.GetMessage("UIFeverBuff_TopLabel_Normal");
                    string topResultNormal = string.Format(topTextNormal, flyweight.MinMode.Probability.Value);
                    control.TopNormalLabel.SetText(topResultNormal);

                    string topTextMax = Language.Static.Instance.GetMessage("UIFeverBuff_TopLabel_Max");
                    string topResultMax = string.Format(topTextMax, flyweight.MaxMode.Probability.Value);
                    control.TopMaxLabel.SetText(topResultMax);
                }

                string description = Language.Static.Instance.GetMessage(flyweight.MinMode.Description.Value);
                item.NormalDescription.SetText(description);

                string maxDescription = Language.Static.Instance.GetMessage(flyweight.MaxMode.Description.Value);
                item.MaxDescription.SetText(maxDescription);

                item.sortIcon.SetSprite(flyweight.IconName.Value);

                item.BuyStateMoneyText.SetText(flyweight.Money.Value.ToString());
                item.LockStateMoneyText.SetText(flyweight.Money.Value.ToString());
                item.LockStateLevelText.SetText("Lv." + flyweight.PCLevel.Value);

                // Provided buffs show the provided state and cannot be bought again.
                if (data.Provide)
                {
                    //적용된 상태
                    item.sortIcon.Enable();
                    item.ProvideState.SetActive(true);
                    item.BuyState.SetActive(false);
                    item.LockState.SetActive(false);
                    item.isBuy = false;
                }
                else
                {
                    //적용되지 않은 상태
                    int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value; 

                    // The item unlocks once the player reaches the required level; with PCLevel
                    // 10, a level 12 player can buy it and a level 9 player sees it locked.
                    if (flyweight.PCLevel.Value <= playerLevel)
                    {
                        //구매 가능한 상태
                        item.sortIcon.Enable();
                        item.ProvideState.SetActive(false);
                        item.BuyState.SetActive(true);
                        item.LockState.SetActive(false);
                        item.isBuy = true;
                    }
                    else
                    {
                        //레벨이 낮아서 구매할 수 없는 상태
                        item.sortIcon.Disable();
                        item.ProvideState.SetActive(false);
                        item.BuyState.SetActive(false);
                        item.LockState.SetActive(true);

                        item.isBuy = true;
                    }
                }

                item.Flyweight = flyweight;

                item.BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NFeverBuff.Buy();
                // The item is passed as the return key so the Buy handler knows which buff was
                // pressed.
                item.BtnBuy.SetReturnKey(item);
                // The name takes the form "FeverBuff/", then the index, "/", and the code.
                StringBuilder keyString = new StringBuilder();
                keyString.Append("FeverBuff/");
                keyString.Append(flyweight.Index.Value);
                keyString.Append("/");
                keyString.Append(flyweight.Code.Value);
                item.gameObject.name = keyString.ToString();

                visibleIndex++;
            }

            // Only the first visibleIndex items, the ones filled above, are sorted, so surplus
            // items keep their positions at the end.
            control.UIFeverBuffList.Sort(0, visibleIndex, new FeverBuffCompaer());

            control.UIList.Sort();
        }

        public static void NewListAllocate()
        {
            // The cast assumes every container entry is a FeverBuff Flyweight, because
            // realFlyweight is used without a null check.
            foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Logic.NTable.NFlyweight.NBattle.FeverBuff.Static.Instance.Container)
            {
                Logic.NTable.NFlyweight.NBattle.FeverBuff.Flyweight realFlyweight = flyweight as Logic.NTable.NFlyweight.NBattle.FeverBuff.Flyweight;
                // Entries the user already has are kept, so repeated calls add no duplicates and
                // keep the existing Provide state.
                if (Logic.Static.Entity.User.FeverBuff.Tree.ContainsKey(realFlyweight.Index.Value))
                {
                    continue;
                }

                Logic.NFeature.NProperty.FeverBuff.Data data = new Logic.NFeature.NProperty.FeverBuff.Data();
                data.Provide = realFlyweight.UserDefine.Provide;
                data.Flyweight = realFlyweight;

                Logic.Static.Entity.User.FeverBuff.Insert(data);

                //적용할 버프인지 체크
                if (realFlyweight.UserDefine.Provide)
                {
                    // When several table entries are marked Provide, the last one in container
                    // order becomes ActiveFlyweight.
                    Logic.Static.Entity.User.FeverBuff.ActiveFlyweight = realFlyweight;
                }
            }

            // Refreshes the panel so newly inserted entries appear. This does nothing if the panel
            // is not loaded.
            UpdateList();
        }
    }
}
