/*
 * Opens the full chat panel when the button is released. Quick chat is hidden and the control is
 * disabled and then re-enabled. The active tab is synced to the menu container's chatType, the
 * input is cleared and the chat list is refreshed. Finally the new-chat mark on the main menu is
 * cleared.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class ChatButton : NBase.NObject.IHandler
    {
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.Chat.Control.QuickChat.SetDisable();
            field.Chat.Control.Disable();

            field.Chat.Control.Enable(true);
            field.Chat.Control.SetEnable();

            // TapType and the shown tab both come from the same chatType, so the stored type and
            // the visible tab stay in step.
            NGameObject.NObject.Static.Instance.Field.Chat.Control.TapType = field.MainInterface.Control.MenuContainer.chatType;
            NGameObject.NObject.Static.Instance.Field.Chat.Control.Tab.Change((int)field.MainInterface.Control.MenuContainer.chatType);
            field.Chat.ChatValue = string.Empty;
            field.Chat.Control.InputBoxDefaultMessage();

            NFunction.NChat.Chat.Reflash();

            // Passing false with Type.All clears the new-chat indicator.
            field.MainInterface.Control.MenuContainer.NewChatActive(false, NGameObject.NControl.NChat.Type.All);
        }
    }
}
