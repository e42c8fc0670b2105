/*
 * Opens the chat macro popup once and, when its load completes, gives each of its five slots the
 * same send handler as the matching macro button of the chat window. Each slot's label is copied
 * from that window's macro bar when the chat window is loaded; otherwise the labels keep the
 * popup's own text. Close unloads the popup and clears the field's reference, which lets Open load
 * it again.
 */
namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The chat macro popup: its five slots show the messages of the chat's macro bar and send them.
    /// </summary>
    public static class ChatMacro
    {
        public static void Open()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A popup already held by the field means one is open or still loading.
            if (null != field.ChatMacroPopup)
                return;

            field.ChatMacroPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChatMacroPopup>.Load(LoadComplete);
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.ChatMacroPopup objectControl)
        {
            NGameObject.NControl.ChatMacroPopup control = objectControl.Control;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            control.ButtonClose.Handler = new NHandler.NControl.NChatMacroPopup.Close();
            // A slot's button sends its message as the chat window's macro bar does.
            control.ButtonMacro1.Handler = new NHandler.NControl.NChat.Macro1();
            control.ButtonMacro2.Handler = new NHandler.NControl.NChat.Macro2();
            control.ButtonMacro3.Handler = new NHandler.NControl.NChat.Macro3();
            control.ButtonMacro4.Handler = new NHandler.NControl.NChat.Macro4();
            control.ButtonMacro5.Handler = new NHandler.NControl.NChat.Macro5();
            // The chat control may be absent, so the labels are copied only when both the chat
            // window and its control exist.
            if (null != field.Chat && null != field.Chat.Control)
            {
                NGameObject.NControl.Chat chat = field.Chat.Control;
                control.Macro1.SetText(chat.Macro1.Message.Label.text);
                control.Macro2.SetText(chat.Macro2.Message.Label.text);
                control.Macro3.SetText(chat.Macro3.Message.Label.text);
                control.Macro4.SetText(chat.Macro4.Message.Label.text);
                control.Macro5.SetText(chat.Macro5.Message.Label.text);
            }
            control.Enable(true);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ChatMacroPopup)
                return;

            // Nulling the field after the unload is what lets Open load the popup again.
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChatMacroPopup>.Unload(field.ChatMacroPopup);
            field.ChatMacroPopup = null;
        }
    }
}
