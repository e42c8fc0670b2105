/*
 * Restarts text entry in the guild notice popup. OnUp clears the stored text and the label, then
 * opens the keyboard. CallbackInput refuses text longer than the guild MaxNoticeLength. It treats
 * empty input or a lone backspace as clearing, and otherwise copies the text into TextData and the
 * label.
 */
using UnityEngine;
using Swift;
using Swift.Infra;
using NGUI = NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup
{
    public class Input : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.NGuildMenu.NoticeWritePopup noticeWritePopupControl = NGameObject.NObject.Static.Instance.Field.NoticeWritePopup.Control;

            // The draft is cleared before the keyboard opens, so editing starts from an empty
            // notice.
            noticeWritePopupControl.TextData = string.Empty;
            noticeWritePopupControl.InputText.SetText(string.Empty);

            NGameProcess.NStatic.Keyboard.Open(CallbackInput, true);
        }

        public void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NControl.NGuildMenu.NoticeWritePopup noticeWritePopupControl = NGameObject.NObject.Static.Instance.Field.NoticeWritePopup.Control;
            // Text over the limit is refused, and the earlier TextData and label stay as they
            // were. With a limit of 100, input of 101 characters shows Guild_CanNotInput.
            if (text != null && text.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxNoticeLength.Value)
            {
                NFunction.NUI.SystemMessage.Notify("Guild_CanNotInput");
                return;
            }

            UIBase.NComponent.CUIText inputText = noticeWritePopupControl.InputText;

            // A lone backspace character is treated the same as empty input: both clear the stored
            // text and the label.
            if (string.IsNullOrEmpty(text) || text == "\b")
            {
                text = string.Empty;
                noticeWritePopupControl.TextData = string.Empty;
            }
            else
                noticeWritePopupControl.TextData = text;

            inputText.SetText(text);
        }
    }
}
