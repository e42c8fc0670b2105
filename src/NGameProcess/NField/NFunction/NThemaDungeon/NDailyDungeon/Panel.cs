/*
 * Runs the in-dungeon panel for the daily dungeon: it loads and unloads the panel, shows a
 * countdown timer, fills reward cards and toggles an exit popup. Open stores the loader's object
 * in field.DailyDungeonPanel, and LoadComplete wires the buttons and seeds the timer from the
 * user's DailyDungeon state. SetActiveTimer and SetTimer do nothing until the panel and its
 * Control exist. ShowReward and SetActiveExitPopup have no such check and need a loaded panel. The
 * final ShowReward call sorts the cards and schedules the reward animation.
 */
using System;
using UnityEngine;
using Swift.Infra;
using NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NPanel;
using static Logic.NFeature.NProperty.ThemaDungeon.Reward;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using NGameProcess.NField.NHandler.NControl;
using NObject = NGameObject.NObject;
using NControl = NGameObject.NControl;
using Grade = ClientLogic.Table.NFlyweight.NItem.Grade;
namespace NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon
{
    static public class Panel
    {
        /// <summary>
        /// A second Open while the panel exists does nothing. IsEnableTimer is set from user state
        /// as soon as Load returns, and LoadComplete later applies the same flag to the Timer
        /// object.
        /// </summary>
        static public void Open()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null != field.DailyDungeonPanel)
            {
                return;
            }
            field.DailyDungeonPanel = NResource.NUI.Loader<NObject.NField.NControl.NThemaDungeon.NDailyDungeon.Panel>.Load("DailyDungeonPanel", LoadComplete);
            field.DailyDungeonPanel.IsEnableTimer = Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.ActiveTimer;
        }

        static public void Close()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null == field.DailyDungeonPanel)
            {
                return;
            }

            // Clearing the field after unloading lets a later Open load the panel again. Close
            // without an open panel does nothing.
            NResource.NUI.Loader<NObject.NField.NControl.NThemaDungeon.NDailyDungeon.Panel>.Unload(field.DailyDungeonPanel);
            field.DailyDungeonPanel = null;
        }

        /// <summary>
        /// While the panel or its Control is null, the method returns without storing the flag, so
        /// calls made before loading finishes are lost. The flag and the Timer object's active
        /// state always change together.
        /// </summary>
        static public void SetActiveTimer(bool enable)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null == field.DailyDungeonPanel)
            {
                return;
            }
            if (null == field.DailyDungeonPanel.Control)
            {
                return;
            }

            field.DailyDungeonPanel.IsEnableTimer = enable;
            field.DailyDungeonPanel.Control.Timer.gameObject.SetActive(enable);
        }

        static public void SetTimer(DateTime endTime)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null == field.DailyDungeonPanel)
            {
                return;
            }
            if (null == field.DailyDungeonPanel.Control)
            {
                return;
            }

            NControl.NThemaDungeon.NDailyDungeon.Panel control = field.DailyDungeonPanel.Control;
            DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            TimeSpan remainTime = (endTime - currentTime);

            string strTimerFormat = "{0}{1} : {2}";
            string strEscape = "[FFC000]";
            // At TimerEmergencyTime seconds or less remaining, the escape prefix switches to its
            // second value.
            if (remainTime.TotalSeconds <= control.TimerEmergencyTime)
            {
                strEscape = "[FF0000]";
            }
            string strMinute = "00";
            string strSecond = "00";
            // A negative remainder, meaning endTime has already passed, shows 00 : 00. Otherwise
            // the minute and second components print as two digits, so 75 seconds gives 01 : 15;
            // hours are not part of the text.
            if (remainTime.TotalSeconds >= 0.0)
            {
                strMinute = string.Format("{0:0#}", remainTime.Minutes);
                strSecond = string.Format("{0:0#}", remainTime.Seconds);
            }
         
            string strTimer = string.Format(strTimerFormat, strEscape, strMinute, strSecond);
            control.Timer.SetText(strTimer);   
        }

        //보상. 

        static public void ShowReward(int offset, int rewardType, int rewardItemIndex, int rewardValue, int rewardPeriodIndex, bool isFinal)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            NControl.NThemaDungeon.NDailyDungeon.Panel control = field.DailyDungeonPanel.Control;
            // offset picks a card in CardList and must be less than its Count. The other arguments
            // pass through unchanged.
            Trace.Assert((offset < control.CardList.Count));
            NControl.NThemaDungeon.NDailyDungeon.RewardCard card = control.CardList[offset];
            ShowReward(card, rewardType, rewardItemIndex, rewardValue, rewardPeriodIndex, isFinal);
        }

        /// <summary>
        /// Stores the raw reward values on the card first, then fills the card's widgets according
        /// to the reward type.
        /// </summary>
        static private void ShowReward(NControl.NThemaDungeon.NDailyDungeon.RewardCard card, int rewardType, int rewardItemIndex, int rewardValue, int rewardPeriodIndex, bool isFinal)
        {
            NObject.Field field = NObject.Static.Instance.Field;

            NControl.NThemaDungeon.NDailyDungeon.RewardCard.TReward reward = new NControl.NThemaDungeon.NDailyDungeon.RewardCard.TReward();
            reward.Type = (RewardType)rewardType;
            reward.Value = rewardValue;
            reward.ItemIndex = rewardItemIndex;
            reward.PeriodIndex = rewardPeriodIndex;
            card.Reward = reward;

            // This card's Reward is already set, so SortCard sees it. The animation start time is
            // counted from the current server local time.
            if (true == isFinal)
            {
                field.DailyDungeonPanel.Control.EnableRewardAnim = true;
                field.DailyDungeonPanel.Control.SortCard();
                field.DailyDungeonPanel.Control.RewardAnimStartTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(3.0);//3초 대기후 애니메이션 시작.
            }

            // GoldLeaf, Cash and Meso set only the count text. The icon, grade and name are filled
            // only for Item rewards.
            if (RewardType.GoldLeaf == card.Reward.Type)
            {
                card.TextCount.SetText(card.Reward.Value);
            }
            else if (RewardType.Cash == card.Reward.Type)
            {
                card.TextCount.SetText(card.Reward.Value);
            }
            else if(RewardType.Meso == card.Reward.Type)
            {
                card.TextCount.SetText(card.Reward.Value);
            }
            else if (RewardType.Item == card.Reward.Type)
            {
                //아이템 인덱스로 아이템 테이블을 찾아서 정보를 갱신.
                BinaryFlyweight item = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(card.Reward.ItemIndex);
                card.IconSprite.SetSpriteCustomSize(item.IconName, 2.0f);
                // An item with no equip data or no grade gets the blank64 sprite; otherwise the
                // card shows the grade's icon.
                if ((true == item.Equip.Null) || (null == item.Equip.Grade))
                {
                    card.GradeSprite.SetSprite("blank64");
                }
                else
                {
                    Grade.Flyweight grade = item.Equip.Grade;
                    card.GradeSprite.SetSprite(grade.IconName.Value);
                }
                string strItemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language);
                card.ItemName.SetText(strItemName);
                card.TextCount.SetText(card.Reward.Value);
            }
            else
            {
                string strError = string.Format("[{0}] State is Not Exist", card.Reward.Type.ToString());
            }
        }

        /// <summary>
        /// Has no null check, so the panel and its Control must already be loaded.
        /// </summary>
        static public void SetActiveExitPopup(bool enable)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            field.DailyDungeonPanel.Control.ExitPopup.SetActive(enable);
        }


        /// <summary>
        /// Asserts that the loaded object is the one Open stored, hides the control, wires the four
        /// button handlers and applies the digit font to the timer. It then sets the timer text,
        /// the timer's visibility and a hidden exit popup from the user's DailyDungeon state.
        /// </summary>
        static private void LoadComplete(NObject.NField.NControl.NThemaDungeon.NDailyDungeon.Panel objectControl)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            Trace.Assert((objectControl == field.DailyDungeonPanel));
            NControl.NThemaDungeon.NDailyDungeon.Panel control = field.DailyDungeonPanel.Control;
            control.Enable(false);
            control.ExitButton.Handler = new Exit();
            control.BtnReturn.Handler = new Return();
            control.ExitPopupCancelButton.Handler = new ExitPopupCancel();
            control.ExitPopupConfirmButton.Handler = new ExitPopupConfirm();

            NHandler.NControl.Common.SetDigitFont(control.Timer.gameObject);

            DateTime endTime = Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.EndTime;
            SetTimer(endTime);

            bool activeTimer = Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.ActiveTimer;
            SetActiveTimer(activeTimer);

            SetActiveExitPopup(false);
        }
    }
}
