/*
 * Opens the popup for writing a new guild notice and drives its text input. OnUp loads the popup
 * only when none is open and the user belongs to a guild. LoadComplete then runs on the loaded
 * popup: it wires the OK, Cancel and Input buttons, marks the popup as a new notice, clears the
 * text and opens the keyboard. CallbackInput receives each keyboard update. It rejects text longer
 * than the guild MaxNoticeLength and mirrors the rest into TextData and the visible label.
 */
using NGameObject;
using Logic;
using Logic.NFeature;
using NGameProcess.NField;
using NUI = NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NControl.NGuildMenu;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class WriteNotice : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            Field field = NObject.Static.Instance.Field;

            // A non-null slot means a notice popup is already open or loading, so a second press
            // does nothing.
            if (field.NoticeWritePopup != null)
                return;

            Guild guild = Static.Entity.User.Property.Guilder.Guild;
            if (guild == null)
                return;

            // The loader result is stored at once. LoadComplete asserts that the control it gets
            // is this same stored object.
            field.NoticeWritePopup = NUI.Loader<NGameObject.NObject.NField.NControl.NoticeWritePopup>.Load(LoadComplete);
        }

        public void LoadComplete(NGameObject.NObject.NField.NControl.NoticeWritePopup objectControl)
        {
            Field field = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.NoticeWritePopup);

            field.NoticeWritePopup.Control.Enable();
            field.NoticeWritePopup.Control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup.WriteNotice();
            field.NoticeWritePopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup.Close();
            field.NoticeWritePopup.Control.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup.Input();

            NGameObject.NControl.NGuildMenu.NoticeWritePopup control = NObject.Static.Instance.Field.NoticeWritePopup.Control;
            // isNewWriteNotice makes the popup's OK handler send a new notice rather than a
            // rewrite.
            control.isNewWriteNotice = true;
            control.TextData = string.Empty;
            control.InputText.SetText(string.Empty);

            NGameProcess.NStatic.Keyboard.Open(CallbackInput, true);

            // Registers the Cancel button with the back-button stack, so the device back key
            // closes the popup the same way.
            NGameObject.NControl.StackBackButton.Push(field.NoticeWritePopup.Control.CancelButton);
        }

        public void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NControl.NGuildMenu.NoticeWritePopup noticeWritePopupControl = NObject.Static.Instance.Field.NoticeWritePopup.Control;
            // Text over the limit is refused and nothing is changed. With a limit of 100, input of
            // 101 characters shows Guild_CanNotInput and keeps the previous TextData.
            if (text != null && text.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxNoticeLength.Value)
            {
                NFunction.NUI.SystemMessage.Notify("Guild_CanNotInput");
                return;
            }

            UIBase.NComponent.CUIText inputText = noticeWritePopupControl.InputText;

            // An empty string or a lone backspace character both clear the stored text and the
            // label.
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
