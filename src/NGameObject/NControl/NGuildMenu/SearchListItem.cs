/*
 * Guild search list row: it carries four button states, five texts, a mark sprite and a marker
 * object, plus the SearchInfo entry the row represents.
 */
using UIBase.NObject.NList;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using static Logic.NFeature.Guild;
using ClientLogic.Table.NFlyweight;
using NGameObject.NControl;
using NGameObject.NControl.NGuildMenu;
namespace NGameObject.NControl.NGuildMenu {
    public class SearchListItem : UIListItem {
        public CUIButton JoinButton;
        public CUIButton JoiningButton;
        public CUIButton ImpossibleButton;
        public CUIButton MemberButton;
        public CUIText LevelText;
        public CUIText NameText;
        public CUIText LeaderText;
        public CUIText ConditionText;
        public CUIText CountText;
        public CUISprite MarkSprite;
        public GameObject NotRestrictMark;
        // Constructor
        public SearchListItem () {}

        /// <summary>
        /// Result entry this row displays; it is a plain auto-property, so setting it does not
        /// refresh any of the widgets above.
        /// </summary>
        public SearchInfo SearchInfo {
            get;
            set;
        }
    }
}
