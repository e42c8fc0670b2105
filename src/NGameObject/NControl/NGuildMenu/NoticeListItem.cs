/*
 * One row of the guild notice board. It holds author, content, time and system message texts, edit
 * and delete buttons, rank marks, backgrounds for one's own or others' posts, and the Notice it
 * shows.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NGuildMenu
{
    public class NoticeListItem : UIListItem
    {
        public CUIText NameText;
        public CUIText ContentText;
        public CUIText WriteTimeText;
        public CUIText SystemMsgText;
        public CUISprite JopSprite;
        public CUISprite LeaderIcon;
        public CUIButton ReWriteButton;
        public CUIButton DeleteButton;
        public GameObject Line;
        public GameObject OtherWriteBack;
        public GameObject MyWriteBack; // 내가 적은 글 
        public CUISprite LeaderMark;
        public CUISprite SubLeeaderMark;

        public Logic.NFeature.Guild.Notice Notice { get; set; }
    }
}
