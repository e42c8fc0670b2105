/*
 * Checks the mini-dungeon entry choices on the info popup and, when they pass, fills the
 * buy-confirm popup and shows it. OnUp reuses the EnterData object held by the confirm popup and
 * clears it and both cost totals first. It then finds the selected play time and checks tickets,
 * selection and party membership. Next it records the ticket source, play time, monster set and
 * active buff boosters into EnterData and sums the booster costs. SetPlayTimeText turns minutes
 * into the localized hour and minute label shown on the confirm popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.NPerform.NGame.NOperate;
using Logic.NPerform.NGame.NStore;
using Logic.NTable.NDynamic;
using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature;
using Logic.NPerform.NGame.NMiniDungeon;
using ClientLogic.Table.NFlyweight.NLanguage;

using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
    public class NewEnter : IHandler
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
            global::NGameObject.NControl.NewMiniDungeonPopup miniDungeonPopup = global::NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup.Control;
            global::NGameObject.NControl.NMiniDungeonPopup.NewInfoPopup newInfoPopup = miniDungeonPopup.InfoPopup;

            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuyConfirmPopup newBuyConfirmPopup = miniDungeonPopup.InfoPopup.BuyConfirmPopup;

            Logic.NPerform.NGame.NMiniDungeon.QA_Enter.Data enterData = newBuyConfirmPopup.EnterData;
            // EnterData and the totals live on the confirm popup and persist between taps, so they
            // are reset first. Without this, buff indexes added below and costs from an earlier
            // attempt would accumulate.
            enterData.Clear();
            newBuyConfirmPopup.TotalCost = 0;
            newBuyConfirmPopup.TotalHotTimeCost = 0;

            bool isActivePlayTime = false;
            int selectPlayTimeIndex = 0;
            // Takes the first play-time item whose Active marker is shown. If none is active,
            // selectPlayTimeIndex stays 0 and isActivePlayTime stays false.
            for (int playTimeIndex = 0; playTimeIndex < newInfoPopup.PlayTime.PlayTimeList.Count; playTimeIndex++)
            {
                if (newInfoPopup.PlayTime.PlayTimeList[playTimeIndex].Active.activeSelf == false)
                {
                    continue;
                }

                isActivePlayTime = true;
                selectPlayTimeIndex = playTimeIndex;
                break;
            }
            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewPlayTimeItem playTime = miniDungeonPopup.InfoPopup.PlayTime.PlayTimeList[selectPlayTimeIndex];
            // Available tickets are the remaining free count plus ticket items in the inventory.
            // Example: cost 3 with 1 remaining and 1 in inventory fails, so the crystal shop tab
            // data is requested, the store opens with the fixed tab values and a not-enough notice
            // is shown.
            if (playTime.Flyweight.Cost.Value > newInfoPopup.Ticket.RemainTicketCount + newInfoPopup.Ticket.InventoryTicketCount)
            {
                int tap1 = 8;
                int tap2 = 1;
                QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
                QA_StoreOpen.Send(1, tap1, tap2);
                SystemMessage.Notify("MiniDungeon_Ticket_NotEnough");
                return;
            }

            // This check comes after the ticket check, so with no selection the cost compared
            // above is that of the first list item.
            if (isActivePlayTime == false)
            {
                global::ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight message = global::ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("MiniDungeonPopup_Info_BtnEnter_NotSelectPlayTime");
                global::ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("MiniDungeonPopup_Info_BtnEnter_NotSelectPlayTime");
                // The text comes from the language table and the message type from the system
                // message table, both looked up by the same code.
                SystemMessage.Notify(language.Msg.Value, message.MessageType.Flyweight);
                return;
            }

            // Entry is refused while the player belongs to a party.
            if (Logic.Static.Entity.User.Property.Player.Party != null)
            {
                SystemMessage.Notify("MiniDungeon_Enter_CannotEnterWhileParty");
                return;
            }

            // The bag is scanned for a mini-dungeon ticket item only when remaining tickets cannot
            // cover the cost. Otherwise the inventory-ticket fields stay as Clear left them.
            if (playTime.Flyweight.Cost.Value > newInfoPopup.Ticket.RemainTicketCount)
            {
                bool existTicketInInventory = false;
                int itemFlyWeightIndex = 0;
                // The loop does not break, so if several ticket items match, the index of the last
                // one visited is kept.
                foreach (KeyValuePair<ulong, global::Logic.NFeature.Item> itemTree in Logic.Static.Entity.User.Bag.ItemTree)
                {
                    global::Logic.NFeature.Item item = itemTree.Value;
                    if (item.Base.Flyweight.Ticket.Null == false &&
                        item.Base.Flyweight.Ticket.TicketType == global::Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.MiniDungeon)
                    {
                        existTicketInInventory = true;
                        itemFlyWeightIndex = item.Base.Flyweight.Index;
                    }
                }
                enterData.IsUseInvenTicket = existTicketInInventory;
                enterData.TicketItemFlyIndex = itemFlyWeightIndex;
            }

            enterData.PlayTimeFlyIndex = playTime.ClientFlyweight.Index.Value;

            // The monster set chosen with the left and right buttons supplies the dummy set index
            // sent with the entry.
            int selectMonsterSetIndex = newInfoPopup.MonsterSet.SelectMonsterSetListIndex;
            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem monsterSetListItem = (global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem)newInfoPopup.MonsterSet.MonsterList.ListItem[selectMonsterSetIndex].Item;
            enterData.DummySetIndex = monsterSetListItem.DummySetIndex;
            // Every buff icon is hidden first, and the loop below re-shows one for each active
            // booster.
            for (int index = 0; index < newBuyConfirmPopup.BuffIconSpriteList.Count; index++)
            {
                newBuyConfirmPopup.BuffIconSpriteList[index].gameObject.SetActive(false);
            }

            bool buffNoneFalg = true;
            int count = 0;

            // The user's booster list is rebuilt from scratch to mirror the boosters selected in
            // this popup.
            Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Clear();

            // Whether the hot-time table contains this code decides two things: whether hot-time
            // prices are totalled and whether the hot-time layout is shown.
            const int boosterBuffCode = 4008;
            foreach (global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuffBoosterItem buffItem in miniDungeonPopup.InfoPopup.BuffBooster.BuffList)
            {
                global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuffBoosterItem currentBuffItem = buffItem;
                if (currentBuffItem.IsActive)
                {
                    Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Add(currentBuffItem.ClientBuffBoosterFly.Logic);

                    enterData.BuffBoosterIndexList.Add((int)currentBuffItem.ClientBuffBoosterFly.Index);

                    // TotalCost gathers the normal cost in both branches, and under hot time
                    // TotalHotTimeCost also gathers the hot-time cost. Example: two active
                    // boosters costing 100 and 200, with hot-time costs 50 and 100, give TotalCost
                    // 300 and TotalHotTimeCost 150.
                    if (Logic.Static.HotTime.ValueTree.ContainsKey(boosterBuffCode))
                    {
                        newBuyConfirmPopup.TotalHotTimeCost += currentBuffItem.HotTimeCost;
                        newBuyConfirmPopup.TotalCost += currentBuffItem.Cost;
                    }
                    else
                    {
                        newBuyConfirmPopup.TotalCost += currentBuffItem.Cost;
                    }

                    // count advances for every booster, active or not, so icon slot i corresponds
                    // to booster i in BuffList.
                    newBuyConfirmPopup.BuffIconSpriteList[count].gameObject.SetActive(true);
                    newBuyConfirmPopup.BuffIconSpriteList[count].SetSprite(currentBuffItem.ClientBuffBoosterFly.BigIconName);
                    count++;
                    buffNoneFalg = false;
                }
                else
                {
                    newBuyConfirmPopup.BuffIconSpriteList[count].gameObject.SetActive(false);
                    count++;
                }
            }

            // BuffNoneObject is shown only when no booster was active.
            if (buffNoneFalg)
            {
                newBuyConfirmPopup.BuffNoneObject.SetActive(true);
            }
            else
            {
                newBuyConfirmPopup.BuffNoneObject.SetActive(false);
            }

            newBuyConfirmPopup.TextCashCost.SetText(newBuyConfirmPopup.TotalCost.ToString());
            newBuyConfirmPopup.SpritePlayTime.SetSprite(playTime.ClientFlyweight.IconName.Value);
            newBuyConfirmPopup.TextPlayTime.SetText(SetPlayTimeText(playTime.Flyweight.PlayMin.Value));
            newBuyConfirmPopup.TextTicketCost.SetText(playTime.Flyweight.Cost.Value.ToString());

            newBuyConfirmPopup.TextCashHotTimeCost.SetText(newBuyConfirmPopup.TotalHotTimeCost.ToString());
            // The original-price label shows the normal TotalCost next to the hot-time total.
            newBuyConfirmPopup.TextCashHotTimeOriginCost.SetText(newBuyConfirmPopup.TotalCost.ToString());

            // Under hot time, the hot-time layout is shown and the normal one hidden.
            if (Logic.Static.HotTime.ValueTree.ContainsKey(boosterBuffCode))
            {
                newBuyConfirmPopup.HotTimeObject.SetActive(true);
                newBuyConfirmPopup.NormalObject.SetActive(false);
            }
            newBuyConfirmPopup.gameObject.SetActive(true);
            // The confirm popup's cancel button is pushed onto StackBackButton after the popup is
            // shown.
            NGameObject.NControl.StackBackButton.Push(miniDungeonPopup.InfoPopup.BuyConfirmPopup.BtnCancel);
        }

        /// <summary>
        /// Builds the play-time label from minutes using the language formats for hours and
        /// minutes. Example: 90 gives hour 1 and min 30, producing the hour text, a space, then the
        /// minute text. 45 gives only the minute text, 60 only the hour text, and 0 an empty
        /// string.
        /// </summary>
        private string SetPlayTimeText(int playMin)
        {
            global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            int hour = playMin / 60;
            int min = playMin % 60;
            string retStr = String.Empty;
            // isHour stays true until an hour part is written, and the space separator is added
            // only when it is false.
            bool isHour = true;

            if (hour > 0)
            {
                isHour = false;
                string time = String.Format(language.GetMessage("MiniDungeonPopup_Continue_Time_Hour"), hour);
                retStr = time;
            }
            

            if (min > 0)
            {
                string devide = string.Empty;
                if (!isHour)
                {
                    devide = " ";
                }
                string time = String.Format(language.GetMessage("MiniDungeonPopup_Continue_Time_Min"), min);
                retStr = retStr + devide + time;
            }
            return retStr;
        }
    }
}
