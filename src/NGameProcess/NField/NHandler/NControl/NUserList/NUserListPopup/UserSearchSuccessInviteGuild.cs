/*
 * Sends a guild invite from the search result popup, after checks run in order. The local user
 * must belong to a guild, must be its leader, and the guild must have room. The first check that
 * fails shows its own system notice and stops. Otherwise the invite goes out for the selected
 * user's character number.
 */
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NUserList;

namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchSuccessInviteGuild : global::NBase.NObject.IHandler
    {
        public UserSearchSuccessInviteGuild()
        {
        }

        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        public void OnUp()
        {
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (null == guild)
            {
                SystemMessage.Notify("Guild_NotContainsGuild");
                return;
            }

            bool check = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
            if (false == check)
            {
                SystemMessage.Notify("Guild_CantInviteNoPermission");
                return;
            }

            // The guild is full once the member count reaches the cap; for example, 30 members
            // with guilderMaxCount 30 blocks the invite.
            if (guild.GuilderTree.Count >= guild.guilderMaxCount)
            {
                SystemMessage.Notify("Guild_CantInviteMaxGuilder");
                return;
            }

            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            NGameObject.NControl.NUserList.NPopup.UserSearchSuccess userSearchSuccess = control.UserListSet.UserListPopup.UserSearchSuccess;

            UserList.GuildInviteSend(userSearchSuccess.SelectUserData.CharNo);
        }
    }
}
