/*
 * Commits the join condition edited in the guild management popup. It first checks the level label
 * against the character level table, then checks that the user may change the condition. It sends
 * the request in one of two forms, chosen by whether the GuildReform content is enabled, and then
 * closes the popup. When any check fails the popup stays open.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup
{
    public class Ok : NBase.NObject.IHandler
    {
        public Ok()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.GuildManagePopup guildManagePopup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control as NGameObject.NControl.GuildManagePopup;

            int index;
            bool result = int.TryParse(guildManagePopup.ConditionGroup.Level.Label.text, out index);
            if (result == false)
                return;

            Logic.NTable.NFlyweight.NCharacter.Level.Flyweight level = Logic.NTable.NFlyweight.NCharacter.Level.Static.Instance.Container.SearchIndex(index);
            // The parsed number is looked up directly, not shifted as in the arrow handlers, and
            // is sent as it is. An unparsable label or a level missing from the table ends the
            // press silently.
            if (level == null)
                return;

            bool isEnableVersion = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isEnableVersion == true)
            {
                bool isGuildLeader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
                bool hasAuthority = NGameProcess.NField.NFunction.Guild.IsGuildGradeAuthority(Logic.Static.Entity.User, Logic.NFeature.Guild.GradeAuthority.EGradeAuthority.ChangeJoinCondition);
                // With GuildReform enabled, the grade authority ChangeJoinCondition decides
                // whether the user may go on, not leader status.
                if (hasAuthority == false)
                {
                    // 길드장 또는 부 길드장 아녀요.
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeaderorSubLeader");
                    return;
                }
            }
            else
            {
                bool isGuildLeader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
                if (isGuildLeader == false)
                {
                    // 길드장만 가입 승인 조건을 바꿀 수 있습니다.
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
                    return;
                }
            }

            bool joinable = true;
            // The older request takes a bool. Only AutomaticExit maps to false, and every other
            // EJoinable value maps to true. With GuildReform the whole enum value is sent as an
            // int instead.
            if (guildManagePopup.ConditionGroup.Joinable == NGameObject.NControl.NGuildManagePopup.ConditionGroup.EJoinable.AutomaticExit)
                joinable = false;

            if (isEnableVersion == true)
                Logic.NPerform.NGame.NGuild.QA_ChangeCondition.Send((int)guildManagePopup.ConditionGroup.Joinable, index);
            else
                Logic.NPerform.NGame.NGuild.QA_ChangeCondition.Send(joinable, index);

            NGameObject.NObject.Field field_l = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildManagePopup>.Unload(field_l.GuildManagePopup);
            field_l.GuildManagePopup = null;
        }
    }
}
