/*
 * Guild edit popup that holds a mark-edit group and a description-edit group; no back button is
 * registered.
 */
#region

using NGameObject.NControl.NGuildEditPopup;

#endregion

namespace NGameObject.NControl
{
    public class GuildEditPopup : IControl
    {
        public MarkEditGroup MarkEditGroup;
        public DescEditGroup DescEditGroup;

        public override void SetBackButton()
        {
        }
    }
}
