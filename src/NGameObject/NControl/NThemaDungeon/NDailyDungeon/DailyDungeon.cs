/*
 * Daily dungeon screen: a boss list with left and right buttons, weekday tabs, the selected boss's
 * details and rewards, ticket info, and the help, close, auto-hunt and start buttons.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NThemaDungeon.NDailyDungeon
{
    public class DailyDungeon : IControl
    {
        public CUIListNew BossList;
        public CUIButton LeftButton;
        public CUIButton RightButton;
        public CUITab WeekButtons;
        public CUISprite BossThumbnail;
        public CUIText BossName;
        public CUIText RecommendLevel;
        public CUIText RecommendCombat;
        public CUIItemIcon JewelIcon;
        public CUIText JewelName;
        public CUIText JewelStat;
        public CUIText Booty;
        public CUIText TicketCount;
        public CUIText TicketInitTime;
        public CUIButton HelpButton;
        public CUIButton CloseButton;
        public CUIButton AutoHuntButton;
        public CUIButton StartButton;

        /// <summary>
        /// Left empty, so this control adds no back-button handling of its own.
        /// </summary>
        public override void SetBackButton()
        {
        }

        /// <summary>
        /// Left empty, so this control sets up no tutorial.
        /// </summary>
        public override void SetTutorial()
        {
        }
    }
}
