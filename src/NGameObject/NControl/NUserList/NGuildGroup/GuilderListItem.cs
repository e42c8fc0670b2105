/*
 * List row for one guild member, holding its select button, its face and leader icons, and its
 * level, name, job and point texts.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NUserList.NGuildGroup
{
    public class GuilderListItem : UIListItem
    {
        public CUIButton SelectButton;

        public CUISprite FaceIcon;

        public CUISprite LeaderIcon;

        public CUIText Level;

        public CUIText CharacterName;
        
        public CUIText JobName;
        
        public CUIText GuildPoint;
    }
}
