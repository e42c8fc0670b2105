/*
 * Holds one reward slot showing an answer range, an item name, a count and an icon. init blanks
 * the texts and clears setData. rewardData fills the slot from a quiz-dungeon RewardSub and sets
 * setData only when the item is found. OxQuizRewardItem reads setData to decide whether the slot
 * is free.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizItem : MonoBehaviour
    {
        public enum TextList
        {
            Titel = 0,
            ItemName = 1,
            ItemCount = 2,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;

        public CUIItemIcon ItemIcon;

        /// <summary>
        /// True only after rewardData found the item; false after init or a failed lookup.
        /// </summary>
        public bool setData;

        private void initText()
        {
            if (0 < this.Text_List.Count)
            {
                // Writes indexes 0 to 2 directly, so a non-empty Text_List must hold at least
                // three entries.
                this.Text_List[0].SetText(string.Empty, false);
                this.Text_List[1].SetText(string.Empty, false);
                this.Text_List[2].SetText(string.Empty, false);
            }
        }

        public void init()
        {
            if (0 < this.Text_List.Count)
            {
                this.initText();
            }
            this.setData = false;
        }

        public void open()
        {
            this.thisObject.SetActive(true);
        }

        public void close()
        {
            this.thisObject.SetActive(false);
        }

        public void setTextCode(TextList textIndex, string textCode)
        {
            string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(textCode);
            this.Text_List[(int)textIndex].SetText(msg, false);
        }

        public void setText(TextList textIndex, string text)
        {
            this.Text_List[(int)textIndex].SetText(text, false);
        }

        /// <summary>
        /// Resolves the event reward by its code to get an item index and count, then looks up the
        /// item row by that index. For MinAnswer 1 and MaxAnswer 5 the title reads "1~5" followed
        /// by a fixed Korean suffix.
        /// </summary>
        public void rewardData(Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.RewardSub rewardData)
        {
            int minAnswer = rewardData.MinAnswer.Value;
            int maxAnswer = rewardData.MaxAnswer.Value;
            Logic.NFeature.EventReward.Reward reward = Logic.Static.Entity.EventReward.Search(rewardData.EventRewardCode.Value);
            int itemIndex = reward.GetItemIndex();
            int itemCnt = reward.GetItemCount();

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);

            // If the item lookup returns null, nothing is written and setData stays false, so the
            // slot still counts as free.
            if (null != item)
            {
                this.Text_List[(int)TextList.Titel].SetText(minAnswer.ToString() + "~" + maxAnswer.ToString() + "문제", false);
                this.Text_List[(int)TextList.ItemName].SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language), false);
                this.Text_List[(int)TextList.ItemCount].SetText(itemCnt.ToString(), false);
                this.ItemIcon.SetSpriteCustomSize(item.IconName, 2.0f);
                this.setData = true;
            }
        }
    }
}
