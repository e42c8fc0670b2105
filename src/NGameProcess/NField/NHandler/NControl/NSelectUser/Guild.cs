/*
 * Invites the character shown in the user popup to the player's guild after three checks in order:
 * the player belongs to a guild, is its leader, and the guild is below its member cap. Each failed
 * check shows its own notice and stops the press.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using Logic.NFeature;
    using NGameObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NFunction.NUserList;
    using Static = NGameObject.NObject.Static;

    /// <summary>
    /// 길드초대
    /// </summary>
    public class Guild : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public Guild()
        {
        }

        // 이벤트 핸들러들 모임
        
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
            // 길드 검사
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (null == guild)
            {
                SystemMessage.Notify("Guild_NotContainsGuild");
                return;
            }

            // 권한 검사            
            bool IsGuildLeader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
            if (false == IsGuildLeader)
            {
                SystemMessage.Notify("Guild_CantInviteNoPermission");
                return;
            }

            // 정원 검사
            if (guild.GuilderTree.Count >= guild.guilderMaxCount)
            {
                // Example: with guilderMaxCount 30, a GuilderTree of 30 members is refused, while
                // 29 lets the invite go out.
                SystemMessage.Notify("Guild_CantInviteMaxGuilder");
                return;
            }

            // 서버로 요청
            NGameObject.NControl.SelectUser objectControl = Static.Instance.Field.SelectUser.Control;
            // The invite goes to the CharNo of the SelectUser control, so the popup must still be
            // loaded here.
            UserList.GuildInviteSend(objectControl.CharNo);
        }
    }
}
