/*
 * Holds a popup listing every reward of the current quiz dungeon, two per row. open rebuilds the
 * list from the field's dungeon reward table, and close destroys every row. init also cleans out
 * any rows already present, so each opening starts from an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizRewardInfo : IControl
    {
        public enum TextList
        {
            TitleBase = 0,
            TitleShadow = 1,
            BtnOK = 2,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;
        public CUIListNew rewardItemList;

        private void initText()
        {
            if (0 < this.Text_List.Count)
            {
                this.setTextCode(TextList.TitleBase, "OxQuiz_TEXT_10");
                // Both title layers use the same key, so base and shadow always show the same
                // text.
                this.setTextCode(TextList.TitleShadow, "OxQuiz_TEXT_10");
                this.setTextCode(TextList.BtnOK, "OxQuiz_TEXT_5");
            }
        }

        public void init(int groupIndex, NBase.NObject.IEHandler handler)
        {
            if (0 < this.Text_List.Count)
            {
                this.initText();
            }
            
            if (0 < this.Button_List.Count)
            {
                for (int i = 0; i < this.Button_List.Count; i++)
                {
                    this.Button_List[i].EventGroup = groupIndex;
                    this.Button_List[i].EHandler = handler;
                }
            }

            // Removes any rows that exist before the first opening.
            this.Clean();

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
        /// Rebuilds on every open; close runs Clean, so repeated openings don't stack rows.
        /// </summary>
        public void open()
        {
            this.Enable(true);
            this.thisObject.SetActive(true);
            this.setList();
        }

        public void close()
        {
            this.Disable();
            this.thisObject.SetActive(false);
            this.Clean();
        }

        public void setList()
        {

            List<Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.RewardSub> rewardList = NGameObject.NObject.Static.Instance.Field.QuizDungeon.DungeonFlyweight.QuizDungeon.Flyweight.RewardList;

            if (null == rewardList || 0 > rewardList.Count)
            {
                return;
            }

            List<Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.RewardSub>.Enumerator rewardListEnumerator = rewardList.GetEnumerator();

            // One row is added before the loop. Each reward goes into the current row's first free
            // slot; when both slots are full, setData returns false and a new row takes the
            // reward. Example: five rewards give rows of 2, 2 and 1.
            UIBase.NObject.NList.UIListItem listItem = this.rewardItemList.Add(new UIBase.NComponent.NList.ListItem(), false);
            // The list's row object must be an OxQuizRewardItem, or the `as` cast yields null.
            OxQuizRewardItem rewardItem = listItem as OxQuizRewardItem;

            while (rewardListEnumerator.MoveNext())
            {
                Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.RewardSub reward = rewardListEnumerator.Current;

                if (rewardItem.setData(reward))
                {
                    continue;
                }
                else
                {
                    listItem = this.rewardItemList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    rewardItem = listItem as OxQuizRewardItem;
                    rewardItem.setData(reward);
                }
            }
            // Sorts the rows after they are all filled.
            this.rewardItemList.Sort();
        }

        /// <summary>
        /// Destroys each row's GameObject, which Unity carries out at the end of the frame, and
        /// then empties the list's item records.
        /// </summary>
        public void Clean()
        {
            for (int i = 0; i < rewardItemList.ListItem.Count; i++)
            {
                UIBase.NComponent.NList.ListItem listItem = rewardItemList.ListItem[i];
                UnityEngine.GameObject.Destroy(listItem.Item.gameObject);
            }

            rewardItemList.ListItem.Clear();
        }

        public override void SetBackButton()
        {
            
        }
    }
}
