/*
 * Coordinates the OX-quiz screens through five optional sub-panels (base, waiting, in-game,
 * reward, reward list). init gives each panel its own button group from BtnGroupIndex and one
 * shared handler, then closes it, so everything starts hidden. The open and close methods switch
 * which panels are visible, and the in-game calls are forwarded to InGame. Every call checks its
 * panel for null first, so a panel left unassigned is skipped silently.
 */
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizInterface : IControl
    {
        /// <summary>
        /// Any of these may be null; each method below guards before touching one.
        /// </summary>
        public OxQuizDefault Default;
        public OxQuizWaiting Waiting;
        public OxQuizInGame InGame;
        public OxQuizReward Reward;
        public OxQuizRewardInfo RewardInfo;

        /// <summary>
        /// The numeric values become each panel's button EventGroup through init.
        /// </summary>
        public enum BtnGroupIndex
        {
            Popup_Open = 0,
            Popup_Exit = 1,
            Popup_Invite = 2,
            If_Default = 3,
            If_Waiting = 4,
            If_InGame = 5,
            Popup_Reward = 6,
            Popup_RewardInfo = 7,
        }

        /// <summary>
        /// Each panel runs init while still in scene state and is closed right after, so no panel
        /// is visible once this returns.
        /// </summary>
        public void init(NBase.NObject.IEHandler handler)
        {
            if (null != this.Default) 
            {
                this.Default.init((int)BtnGroupIndex.If_Default, handler);
                this.Default.close();
            }

            if (null != this.Waiting) 
            {
                this.Waiting.init((int)BtnGroupIndex.If_Waiting, handler);
                this.Waiting.close();
            }

            if (null != this.InGame) 
            {
                this.InGame.init((int)BtnGroupIndex.If_InGame, handler);
                this.InGame.close();
            }

            if (null != this.Reward) 
            {
                this.Reward.init((int)BtnGroupIndex.Popup_Reward, handler);
                this.Reward.close();
            }

            if (null != this.RewardInfo) 
            {
                this.RewardInfo.init((int)BtnGroupIndex.Popup_RewardInfo, handler);
                this.RewardInfo.close();
            }
        }

        public void allClose()
        {
            if (null != this.Default) 
            {
                this.Default.close();
            }

            if (null != this.Waiting) 
            {
                this.Waiting.close();
            }

            if (null != this.InGame)
            {
                this.InGame.close();
            }

            if (null != this.Reward) 
            {
                this.Reward.close();
            }

            if (null != this.RewardInfo) 
            {
                this.RewardInfo.close();
            }

            // Besides hiding the panels, this unloads the field's PopupControl if one is loaded
            // and nulls the reference, so later checks see no popup.
            NGameObject.NObject.Field rootField = NGameObject.NObject.Static.Instance.Field;

            if (null != rootField.PopupControl)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PopupControl>.Unload(rootField.PopupControl);
                rootField.PopupControl = null;
            }
        }

        /// <summary>
        /// Default stays open as the common base under Waiting, and InGame is closed. openInGame
        /// keeps Default and swaps the other two.
        /// </summary>
        public void openWaiting()
        {
            if (null != this.Default) 
            {
                this.Default.open();
            }

            if (null != this.Waiting) 
            {
                this.Waiting.open();
            }

            if (null != this.InGame)
            {
                this.InGame.close();
            }
        }

        public void closeWaiting()
        {
            if (null != this.Waiting) 
            {
                this.Waiting.close();
            }
        }

        public void openInGame()
        {
            if (null != this.Default) 
            {
                this.Default.open();
            }

            if (null != this.Waiting) 
            {
                this.Waiting.close();
            }

            if (null != this.InGame) 
            {
                this.InGame.open();
            }
        }

        /// <summary>
        /// The reward is stored before open; OxQuizReward reads it only when its card flip
        /// finishes.
        /// </summary>
        public void openReward(Logic.NFeature.EventReward.Reward reward)
        {
            if (null != this.Reward) 
            {
                this.Reward.rewardData(reward);
                this.Reward.open();
            }
        }

        public void closeReward()
        {
            if (null != this.Reward) 
            {
                this.Reward.close();
            }
        }

        public void openRewardInfo()
        {
            if (null != this.RewardInfo) 
            {
                this.RewardInfo.open();
            }
        }

        public void closeRewardInfo()
        {
            if (null != this.RewardInfo) 
            {
                this.RewardInfo.close();
            }
        }

        /// <summary>
        /// Also turns on NpcBox each time a question is shown.
        /// </summary>
        public void setQuizText(string quizText)
        {
            if (null != this.InGame)
            {
                this.InGame.NpcBox.SetActive(true);
                this.InGame.setText(OxQuizInGame.TextList.Quiz, quizText);
            }
        }

        /// <summary>
        /// num becomes part of the countdown sprite name in OxQuizInGame.Setcountdown.
        /// </summary>
        public void setCountdown(int num)
        {
            if (null != this.InGame)
            {
                this.InGame.Setcountdown(num);
            }
        }

        public void setUserState(int all, int current)
        {
            if (null != this.InGame)
            {
                this.InGame.UserState(all, current);
            }
        }

        public void countdownClose()
        {
            if (null != this.InGame)
            {
                this.InGame.countdownClose();

            }
        }

        public void playAnim_O()
        {
            if (null != this.InGame)
            {
                this.InGame.playAnim_O();
            }
        }

        public void playAnim_X()
        {
            if (null != this.InGame)
            {
                this.InGame.playAnim_X();
            }
        }

        public void playAnim_Close()
        {
            if (null != this.InGame)
            {
                this.InGame.playAnim_Close();
            }
        }

        public void playAnim_Start()
        {
            if (null != this.InGame)
            {
                this.InGame.playAnim_Start();
            }
        }

        public void playAnim_Finish()
        {
            if (null != this.InGame)
            {
                this.InGame.playAnim_Finish();
            }
        }

        public void playAnim_StartFinish_Close()
        {
            if (null != this.InGame)
            {
                this.InGame.playAnim_StartFinish_Close();
            }
        }

        /// <summary>
        /// Overrides the IControl back-button hook with an empty body.
        /// </summary>
        public override void SetBackButton()
        {

        }
    }
}
