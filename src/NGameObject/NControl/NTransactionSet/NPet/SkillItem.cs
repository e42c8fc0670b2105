/*
 * A UIListItem row for a pet skill that holds a name text, a cover sprite and an icon sprite.
 */
namespace NGameObject.NControl.NTransactionSet.NPet
{
    using UIBase.NComponent;
    using UIBase.NObject.NList;

    internal class SkillItem : UIListItem
    {
        public CUIText SkillName;
        public CUISprite SkillCover;
        public CUISprite SkillIcon;
    }
}
