/*
 * List row for one guild joiner, with accept and delete buttons, a face icon, and level, name, job
 * and request time texts.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NUserList.NGuildGroup
{
    public class JoinerListItem : UIListItem
    {
        public CUIButton AcceptButton;

        public CUIButton DeleteButton;

        public CUISprite FaceIcon;

        public CUIText Level;

        public CUIText CharacterName;
       
        public CUIText JobName;

        public CUIText RequestTime;
    }
}
