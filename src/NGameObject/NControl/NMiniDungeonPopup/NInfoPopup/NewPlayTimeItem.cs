/*
 * Button for one play-time option. It writes its duration, cost and icon to two widget sets, basic
 * and active, so both states show the same values. It carries both a client-side and a logic-side
 * play-time table row.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using ClientLogic.Table.NFlyweight.NMiniDungeon;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewPlayTimeItem : CUIButton
    {
        public int ListIndex { get; set; }

        public CUISprite ActiveIconSprite;
        public CUIText ActiveTextPlayTime;
        public CUIText ActiveTextCost;
        public CUISprite BasicIconSprite;
        public CUIText BasicTextPlayTime;
        public CUIText BasicTextCost;

        public GameObject DisableObject;

        public ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight ClientFlyweight { get; set; }
        public Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight Flyweight { get; set; }

        /// <summary>
        /// Splits playMin into whole hours and leftover minutes and formats each with its language
        /// message. The two parts are joined with one space only when both are present. Example: 90
        /// gives hour=1 and min=30, so the output is the hour text, a space, then the minute text.
        /// 60 gives only the hour text, 45 gives only the minute text, and 0 or any negative value
        /// leaves both labels empty.
        /// </summary>
        public void SetTextPlayTime(int playMin)
        {
            Language.Static language = Language.Static.Instance;

            // Integer division truncates, so the part left over after whole hours ends up in min.
            int hour = playMin / 60;
            int min = playMin - (hour * 60);

            string strPlayTime = string.Empty;
            string space;
            // nonSpace stays true until the hour part is written, so a minute part that comes
            // first gets no leading space.
            bool nonSpace = true;
            if (0 < hour)
            {
                nonSpace = false;
                string msgHour = string.Format(language.GetMessage("MiniDungeonPopup_Continue_Time_Hour"), hour);
                strPlayTime = msgHour;
            }
            if (0 < min)
            {
                if (nonSpace)
                {
                    space = string.Empty;
                }
                else
                {
                    space = " ";
                    nonSpace = false;
                }
                string msgMin = string.Format(language.GetMessage("MiniDungeonPopup_Continue_Time_Min"), min);
                strPlayTime = strPlayTime + space + msgMin;
            }

            BasicTextPlayTime.SetText(strPlayTime);
            ActiveTextPlayTime.SetText(strPlayTime);
        }
        /// <summary>
        /// Writes the same number to the basic and active cost labels.
        /// </summary>
        public void SetTextCost(int cost)
        {
            BasicTextCost.SetText(cost.ToString());
            ActiveTextCost.SetText(cost.ToString());
        }
        /// <summary>
        /// Sets the same sprite name on both the basic and active icons.
        /// </summary>
        public void SetIconSprite(string spriteName)
        {
            BasicIconSprite.SetSprite(spriteName);
            ActiveIconSprite.SetSprite(spriteName);
        }
    }
}
