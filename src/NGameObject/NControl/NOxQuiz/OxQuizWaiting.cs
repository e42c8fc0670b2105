/*
 * Counts down to the OX quiz start while this waiting panel is open. init fills the fixed texts
 * and wires every button to one event group and handler, and open shows the panel and copies the
 * quiz dungeon's start tick. On each frame, LateUpdate compares that start tick with the server
 * tick and writes the remaining time as "MM : SS". open must run before the countdown means
 * anything, because startTick stays zero until then, and a zero start tick shows "00 : 00".
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizWaiting : MonoBehaviour
    {
        /// <summary>
        /// Values are indices into Text_List, so the inspector list must hold the title label at 0
        /// and the time label at 1.
        /// </summary>
        public enum TextList
        {
            TimeTitle,
            Time,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;

        /// <summary>
        /// Remaining whole seconds last written to the time label; LateUpdate compares against it
        /// so the label is only rewritten when the second changes.
        /// </summary>
        private ulong lastSecond;
        private ulong startTick;

        void Start()
        {

        }

        private void initText()
        {
            if (Text_List.Count > 0)
            {
                setTextCode(TextList.TimeTitle, "OxQuiz_TEXT_3");

                // The time label starts blank and is filled by LateUpdate.
                Text_List[(int)TextList.Time].SetText(string.Empty, false);
            }
        }

        /// <summary>
        /// Every button gets the same groupIndex and handler, so the handler tells them apart by
        /// its own means; an empty Button_List is simply skipped.
        /// </summary>
        public void init( int groupIndex, NBase.NObject.IEHandler handler )
        {            
            if (Text_List.Count > 0)
            {
                initText();

            }
            if (Button_List.Count > 0)
            {
                for (int i = 0; i < Button_List.Count; ++i)
                {
                    Button_List[i].EventGroup = groupIndex;
                    Button_List[i].EHandler = handler;
                }

            }
        }
        public void open()
        {
            thisObject.SetActive(true);
            // Only taken here, so a start tick that changes while the panel is open is not seen
            // until open is called again.
            startTick = Logic.Static.Entity.User.ThemaDungeon.QuizDungeon.StartTick;
        }
        public void close()
        {
            thisObject.SetActive(false);
        }
        public void setTextCode(TextList textIndex, string textCode)
        {
            // 카피해온 텍스트.
            var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(textCode);
            Text_List[(int)textIndex].SetText(text, false);
        }

        public void setText(TextList textIndex, string text)
        {
            Text_List[(int)textIndex].SetText(text, false);
        }

        private void LateUpdate()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            var pair = field.QuizDungeon.DungeonFlyweight;

            ulong serverTick = Logic.Static.Entity.ServerTick;
            ulong restedTime = 0;
            
            // The ticks are unsigned, so the difference is taken only while the server tick is
            // still before the start; otherwise restedTime stays 0. Dividing by 1000 gives whole
            // seconds, dropping the remainder.
            if ( serverTick < startTick )
            {
                restedTime = (startTick - serverTick) / 1000;
            }

            // Reached once the start has passed or less than one second remains.
            if (0 >= restedTime)
            {
                Text_List[(int)TextList.Time].SetText(string.Format("00 : 00" ), false);
                return;
            }

            // Example: start minus server = 125500 gives 125 seconds, so 2 minutes and 5 seconds,
            // shown as "02 : 05".
            var leftMin = restedTime / 60;
            var leftSec = restedTime % 60;

            string min = string.Empty;
            string sec = string.Empty;

            if (leftSec == 0)
                sec = "00";
            else if (leftSec <= 9)
                sec = "0" + leftSec.ToString();
            else
                sec = leftSec.ToString();

            // Minutes above 99 are written in full, for example "120".
            if (leftMin == 0)
                min = "00";
            else if (leftMin <= 9)
                min = "0" + leftMin.ToString();
            else
                min = leftMin.ToString();


            if (lastSecond != restedTime)
            {
                lastSecond = restedTime;
                Text_List[(int)TextList.Time].SetText(string.Format("{0} : {1}", min, sec), false);
            }
        }

    }
}
