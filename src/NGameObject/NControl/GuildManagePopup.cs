/*
 * Guild management popup holding the exit, destroy, destroy-fail, change-leader, condition, kick
 * and appoint groups; it registers no back button.
 */
#region

using NGameObject.NControl.NGuildManagePopup;

#endregion

namespace NGameObject.NControl
{
    public class GuildManagePopup : IControl
    {
        public ExitGroup ExitGroup;
        public DestroyGroup DestroyGroup;
        public DestroyFailGroup DestroyFailGroup;
        public ChangeLeaderGroup ChangeLeaderGroup;
        public ConditionGroup ConditionGroup;
        public KickGroup KickGroup;
        public AppointGroup AppointGuroup;

        public override void SetBackButton()
        {
        }
    }
}
