/*
 * Confirms deletion of a guild notice. The notice number is read from the open popup and looked up
 * in the user's guild NoticeTree. The request goes out only if the user wrote the notice or holds
 * the DeleteNoticeBoardText grade authority.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.DeleteNoticePopup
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild as Logic.NFeature.Guild;
            if (guild == null)
                return;

            ulong charNo = Logic.Static.Entity.User.Property.Player.CharNo;

            Logic.NFeature.Guild.Notice notice = null;
            guild.NoticeTree.TryGetValue(field.DeleteNoticePopup.noticeNo, out notice);
            if (notice == null)
                return;

            bool hasGradeAuthority = NGameProcess.NField.NFunction.Guild.IsGuildGradeAuthority(Logic.Static.Entity.User, Logic.NFeature.Guild.GradeAuthority.EGradeAuthority.DeleteNoticeBoardText);
            if (notice.charNo != charNo && hasGradeAuthority == false)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildNoticeDelete_AuthorityFail");
                return;
            }

            // The request carries both the notice number and the character number of the notice's
            // author.
            Logic.NPerform.NGame.NGuild.QA_DeleteNotice.Send(notice.noticeNo, notice.charNo);

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DeleteNoticePopup>.Unload(field.DeleteNoticePopup);
            field.DeleteNoticePopup = null;
        }
    }
}
