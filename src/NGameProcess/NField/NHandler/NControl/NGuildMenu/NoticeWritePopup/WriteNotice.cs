/*
 * Submits the text from the guild notice popup. The draft is trimmed and checked against
 * MaxNoticeLength and against the nickname slang vocabulary. It is sent as a new notice, or as a
 * rewrite when the popup is editing an existing notice. A rewrite is allowed only when the
 * notice's author number matches the player's own character number. After sending, the keyboard is
 * closed, the draft is cleared and the popup is unloaded.
 */
using System;

using NGameObject;
using NGameProcess;
using Logic;
using Swift;
using NGUI = NGameProcess.NField.NFunction.NResource.NUI;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup
{
    public class WriteNotice : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.NGuildMenu.NoticeWritePopup noticeWritePopupControl = NObject.Static.Instance.Field.NoticeWritePopup.Control;

            // Length is measured after trimming, so "  hi  " counts as 2 characters.
            string noticeText = noticeWritePopupControl.TextData.Trim();
            if (noticeText.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxNoticeLength.Value)
            {
                NFunction.NUI.SystemMessage.Notify("Guild_ChangeDesc_WrongText");
                return;
            }

            Swift.Infra.NLanguage.NicknameVocabulary vocabulary = ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance.Vocabulary;
            // A false result from the blacklist check rejects the text and keeps the popup open.
            if (vocabulary.CheckBlackList(noticeText) == false)
            {
                NFunction.NUI.SystemMessage.Notify("GuildNotice_WrongText");
                return;
            }

            // isNewWriteNotice is set when the popup is opened for a new notice; otherwise the
            // popup holds the number and author of the notice being edited.
            if (noticeWritePopupControl.isNewWriteNotice)
            {
                Logic.NPerform.NGame.NGuild.QA_WriteNotice.Send(noticeText);
            }
            else
            {
                // Only the author may rewrite: ReWriteCharNo must equal the player's CharNo, or
                // GuildNoticeRewrite_AuthorityFail is shown and nothing is sent.
                ulong myCharNo = Static.Entity.User.Property.Player.CharNo;
                if (noticeWritePopupControl.ReWriteCharNo != myCharNo)
                {
                    NFunction.NUI.SystemMessage.Notify("GuildNoticeRewrite_AuthorityFail");
                    return;
                }

                Logic.NPerform.NGame.NGuild.QA_RewriteNotice.Send(noticeWritePopupControl.ReWritenoticeNo, noticeText, noticeWritePopupControl.ReWriteCharNo);
            }

            // The popup closes as soon as the request is sent, without waiting for the server
            // reply.
            NGameProcess.NStatic.Keyboard.Close();
            noticeWritePopupControl.TextData = string.Empty;

            Field field = NObject.Static.Instance.Field;
            NGUI.Loader<NGameObject.NObject.NField.NControl.NoticeWritePopup>.Unload(field.NoticeWritePopup);
            field.NoticeWritePopup = null;
        }
    }
}
