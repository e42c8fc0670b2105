/*
 * Opens and closes the chair message popup through the UI loader, wires its cancel, submit and
 * input buttons once it is loaded, and handles text coming back from keyboard input. The loaded
 * control lives in field.ChairMessagePopup, which Open, Close, LoadSuccess and CallbackInput all
 * read.
 */
namespace NGameProcess.NField.NFunction
{
    public static class ChairMessagePopup
    {
        /// <summary>
        /// Does nothing while the popup exists; the loader result is stored right away, and
        /// LoadSuccess asserts that it receives that same object.
        /// </summary>
        public static void Open()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ChairMessagePopup)
            {
				return;
            }

            field.ChairMessagePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChairMessagePopup>.Load(ChairMessagePopup.LoadSuccess);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if(null == field.ChairMessagePopup)
            {
                return;
            }
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChairMessagePopup>.Unload(field.ChairMessagePopup);
            field.ChairMessagePopup = null;
        }

        /// <summary>
        /// Runs after loading: it enables the window, resets the message and attaches a new handler
        /// to each of the three buttons.
        /// </summary>
        private static void LoadSuccess(NGameObject.NObject.NField.NControl.ChairMessagePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.ChairMessagePopup);

            ////윈도우를 띄운다.
            objectControl.Control.Enable();

            ////메시지를 초기화 시킨다.
            objectControl.message = string.Empty;

            ////닫기 버튼에 이벤트 핸들러 등록
            objectControl.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NChairMessagePopup.Close();

            ////제출버튼에 이벤트 핸들러 등록
            objectControl.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NChairMessagePopup.Submit();

            ////키보드 입력을 받기 위한 버튼에 이벤트 핸들러 등록
            objectControl.Control.InputBoutton.Handler = new NGameProcess.NField.NHandler.NControl.NChairMessagePopup.Input();
        }
        /// <summary>
        /// Takes text from keyboard input and expects the popup to be open. Text longer than
        /// MaxMessageLength sets the flag and raises a notice, but it is still written to the input
        /// field. Within the limit the flag is cleared, and empty text or a lone backspace
        /// character (char 8) empties the input field instead of being shown.
        /// </summary>
        public static void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NObject.NField.NControl.ChairMessagePopup objectControl = NGameObject.NObject.Static.Instance.Field.ChairMessagePopup;
            NGameObject.NControl.ChairMessagePopup control = NGameObject.NObject.Static.Instance.Field.ChairMessagePopup.Control;

            if(control.MaxMessageLength < text.Length)
            {
                control.MaxMessageLengthFlag = true;
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
            }
            else
            {
                control.MaxMessageLengthFlag = false;
                if (string.IsNullOrEmpty(text) ||
                    text == ((char)8).ToString())
                {
                    control.InputText.SetText(string.Empty);
                    objectControl.message = string.Empty;
                    return;
                }
            }
            control.InputText.SetText(text);
            objectControl.message = string.Empty;
        }
    }
}
