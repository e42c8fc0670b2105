/*
 * Holds the reward popup with a card flip. rewardData stores the reward, and open shows the card
 * back and plays the rotation tween from its start. TweenRotationFinish swaps to the front card
 * and fills the icon, name and count from the stored reward. close disables the control, hides
 * both cards and rewinds the tween for the next opening.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizReward : IControl
    {
        public enum TextList
        {
            TitleBase = 0,
            TitleShadow = 1,
            ItemName = 2,
            BtnOK = 3,
            ItemCount = 4,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;
        public CUIItemIcon ItemIcon;
        public GameObject backCard;
        public GameObject rewardCard;
        public TweenRotation TweenR;

        /// <summary>
        /// Set by rewardData, read in setRewardData; it stays null until a reward is given, and
        /// then the flip reveals only the texts from init.
        /// </summary>
        private Logic.NFeature.EventReward.Reward rewardItem = null;

        private void initText()
        {
            if (0 < this.Text_List.Count)
            {
                this.setTextCode(TextList.TitleBase, "OxQuiz_TEXT_8");
                this.setTextCode(TextList.TitleShadow, "OxQuiz_TEXT_9");
                this.setText(TextList.ItemName, string.Empty);
                this.setTextCode(TextList.BtnOK, "OxQuiz_TEXT_5");
                this.setText(TextList.ItemCount, string.Empty);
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
        }

        /// <summary>
        /// Enable comes from IControl. The back card is shown and the front hidden before the tween
        /// restarts, so every opening plays the full flip.
        /// </summary>
        public void open()
        {
            this.Enable(true);
            this.thisObject.SetActive(true);
            this.backCard.SetActive(true);
            this.rewardCard.SetActive(false);
            this.TweenR.ResetToBeginning();
            this.TweenR.PlayForward();
            
        }

        /// <summary>
        /// The tween is rewound but not played, leaving it at its start rotation for the next open.
        /// </summary>
        public void close()
        {
            this.Disable();
            this.thisObject.SetActive(false);
            this.backCard.SetActive(false);
            this.rewardCard.SetActive(false);
            this.TweenR.ResetToBeginning();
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

        public void rewardData(Logic.NFeature.EventReward.Reward reward)
        {
            this.rewardItem = reward;
        }

        /// <summary>
        /// Searches the event reward again by the stored reward's code and reads index and count
        /// from that result, not from the stored object.
        /// </summary>
        private void setRewardData()
        {
            if (null == this.rewardItem)
            {
                return;
            }

            Logic.NFeature.EventReward.Reward reward = Logic.Static.Entity.EventReward.Search(this.rewardItem.code);
            int itemIndex = reward.GetItemIndex();
            int itemCnt = reward.GetItemCount();

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);

            if (null != item)
            {
                this.ItemIcon.SetSpriteCustomSize(item.IconName, 2.0f);
                this.Text_List[(int)TextList.ItemName].SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language), false);
                
                // Only a positive count is written. With a count of 0 the ItemCount text keeps its
                // earlier value, which is empty after init.
                if (0 < itemCnt)
                {
                    this.setText(TextList.ItemCount, itemCnt.ToString());
                }
            }
        }

        /// <summary>
        /// Public and not called here. Order matters: swap the cards first, then fill the
        /// now-visible front.
        /// </summary>
        public void TweenRotationFinish()
        {
            this.backCard.SetActive(false);
            this.rewardCard.SetActive(true);
            setRewardData();
        }

        /// <summary>
        /// Overrides the IControl back-button hook with an empty body.
        /// </summary>
        public override void SetBackButton()
        {

        }
    }
}
