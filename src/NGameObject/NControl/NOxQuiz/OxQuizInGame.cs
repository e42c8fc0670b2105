/*
 * Holds the in-quiz panel: the question text, three participant counters, a countdown digit sprite
 * popped by a scale tween, and the O/X and start/finish sprite animations. init fills the texts,
 * binds the buttons, hides the countdown and the O/X objects, and registers countdownOnFinish so
 * the digit hides when its tween ends. OxQuizInterface forwards its in-game calls to the public
 * methods here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizInGame : MonoBehaviour
    {
        /// <summary>
        /// Values index Text_List directly, so the list needs at least seven entries in this order.
        /// </summary>
        public enum TextList
        {
            Quiz = 0,
            all = 1,
            current = 2,
            end = 3,
            all_Count = 4,
            current_Count = 5,
            end_Count = 6,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;
        public GameObject Countdown;
        public UISprite CountdownSprite;

        public GameObject SpriteAnimObj_O;
        public GameObject SpriteAnimObj_X;
        public CUISpriteAnim SpriteAnim_O;
        public CUISpriteAnim SpriteAnim_X;

        public GameObject SpriteAnimObj_Start;
        public GameObject SpriteAnimObj_Finish;
        public CUISpriteAnim SpriteAnim_Start;
        public CUISpriteAnim SpriteAnim_Finish;

        public GameObject NpcBox;

        public TweenScale tweenScale;


        /// <summary>
        /// OxQuiz_TEXT_18 is passed to string.Format with the count as its one argument, and all
        /// three counters start at 0.
        /// </summary>
        private void initText()
        {

            if (0 < this.Text_List.Count)
            {
                this.setText(TextList.Quiz, string.Empty);
                this.setTextCode(TextList.all, "OxQuiz_TEXT_15");
                this.setTextCode(TextList.current, "OxQuiz_TEXT_16");
                this.setTextCode(TextList.end, "OxQuiz_TEXT_17");

                string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("OxQuiz_TEXT_18");

                this.setText(TextList.all_Count, string.Format(msg,0));
                this.setText(TextList.current_Count, string.Format(msg, 0));
                this.setText(TextList.end_Count, string.Format(msg, 0));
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

            // Only the countdown and the O/X objects are hidden here; the start/finish objects
            // keep their scene state until playAnim_StartFinish_Close.
            Countdown.SetActive(false);

            SpriteAnimObj_O.SetActive(false);
            SpriteAnimObj_X.SetActive(false);
            // Once registered, each Setcountdown tween hides the countdown object automatically
            // when it finishes.
            this.tweenScale.SetOnFinished(this.countdownOnFinish);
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
        /// The object is activated before Play so the sprite animation runs on a visible object;
        /// playAnim_Close hides it again.
        /// </summary>
        public void playAnim_O()
        {
            SpriteAnimObj_O.SetActive(true);
            SpriteAnim_O.PlayOnStart = true;
            SpriteAnim_O.Play();
        }

        public void playAnim_X()
        {
            SpriteAnimObj_X.SetActive(true);
            SpriteAnim_X.PlayOnStart = true;
            SpriteAnim_X.Play();
        }

        public void playAnim_Close()
        {
            SpriteAnimObj_O.SetActive(false);
            SpriteAnimObj_X.SetActive(false);
        }


        public void playAnim_Start()
        {
            SpriteAnimObj_Start.SetActive(true);
            SpriteAnim_Start.PlayOnStart = true;
            SpriteAnim_Start.Play();
        }

        public void playAnim_Finish()
        {
            SpriteAnimObj_Finish.SetActive(true);
            SpriteAnim_Finish.PlayOnStart = true;
            SpriteAnim_Finish.Play();
        }

        public void playAnim_StartFinish_Close()
        {
            SpriteAnimObj_Start.SetActive(false);
            SpriteAnimObj_Finish.SetActive(false);
        }

        /// <summary>
        /// Builds the sprite name by appending the number to "count_0", so 3 gives "count_03" and
        /// 10 gives "count_010". The tween is rewound and replayed on every call, even if a
        /// previous pop is still running.
        /// </summary>
        public void Setcountdown(int num)
        {
            Countdown.SetActive(true);
            string name = "count_0" + num.ToString();
            CountdownSprite.spriteName = name;
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }

        public void countdownOnFinish()
        {
            Countdown.SetActive(false);
        }

        /// <summary>
        /// Hides the countdown at once and sets the sprite back to "count_09" without playing the
        /// tween.
        /// </summary>
        public void countdownClose()
        {
            Countdown.SetActive(false);
            string name = "count_09";
            CountdownSprite.spriteName = name;
        }

        /// <summary>
        /// The eliminated count is all minus current, floored at 0. For example, all=50 and
        /// current=32 shows 18. If current is larger than all, it shows 0 instead of a negative
        /// number.
        /// </summary>
        public void UserState(int all, int current)
        {
            int end = all - current;
            if(end < 0)
            {
                end = 0;
            }
            string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("OxQuiz_TEXT_18");
            this.setText(TextList.all_Count, string.Format(msg, all));
            this.setText(TextList.current_Count, string.Format(msg, current));
            this.setText(TextList.end_Count, string.Format(msg, end));
        }
    }
}
