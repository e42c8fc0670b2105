/*
 * List row for the mark editor, pairing a sprite with the guild mark table entry behind it.
 */
using UIBase.NComponent;
using UIBase.NObject;
namespace NGameObject.NControl.NGuildEditPopup
{
    public class MarkEditItem : ListItem
    {
        public CUISprite MarkSprite;

        public ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight GuildMark { get; set; }
    }
}
