/*
 * Approves a pending join request from the guild menu's info group. The pressed list item arrives
 * through Temp.Key, and an item without a Joiner does nothing. Which users may approve depends on
 * the GuildReform content switch. On success the joiner's character number and name are sent, and
 * the menu stays open.
 */
using NBase.NObject;
using NBase;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class AcceptJoin : NBase.NObject.IHandler
    {
        public AcceptJoin()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.NGuildMenu.InfoGroup infoGroup = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control.InfoGroup as NGameObject.NControl.NGuildMenu.InfoGroup;

            NGameObject.NControl.NGuildMenu.GuilderListItem joinerListItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NGuildMenu.GuilderListItem;
            if (joinerListItem.Joiner == null)
                return;

            bool isEnableVersion = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isEnableVersion == true)
            {
                bool isGuildLeader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
                bool hasAuthority = NGameProcess.NField.NFunction.Guild.IsGuildGradeAuthority(Logic.Static.Entity.User, Logic.NFeature.Guild.GradeAuthority.EGradeAuthority.JoinApprove);
                // With GuildReform enabled, only the JoinApprove grade authority is checked, so
                // the result of IsGuildLeader plays no part in the decision.
                if (hasAuthority == false)
                {
                    // 길드장 또는 부 길드장 아닙니다.
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeaderorSubLeader");
                    return;
                }
            }
            else
            {
                bool isGuildLeader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
                // Without GuildReform, only the guild leader may approve.
                if (isGuildLeader == false)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
                    return;
                }
            }

            // The list item itself is not changed here.
            Logic.NPerform.NGame.NGuild.QA_AcceptJoin.Send(joinerListItem.Joiner.charNo, joinerListItem.Joiner.viewData.charName);
        }
    }
}
