/*
 * Guild search popup holding the create, search and join groups; no back button is registered.
 */
#region

using NGameObject.NControl.NGuildSearchPopup;

#endregion

namespace NGameObject.NControl
{
    public class GuildSearchPopup : IControl
    {
        public CreateGroup CreateGroup;
        public SearchGroup SearchGroup;
        public JoinGroup JoinGroup;

        public override void SetBackButton()
        {
        }
    }
}
