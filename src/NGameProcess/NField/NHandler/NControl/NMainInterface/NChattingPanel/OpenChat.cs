/*
 * On release, opens the full chat window from the main interface. It hides quick chat, re-enables
 * the chat control and selects the tab matching the menu container's chat type. It then clears the
 * input value and whisper selection, restores the default input message, refreshes the chat and
 * turns off the new-chat indicator.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NChat;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
using Static = NGameObject.NObject.Static;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NChattingPanel
{
	public class OpenChat : IHandler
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
			var field = Static.Instance.Field;
			field.Chat.Control.QuickChat.SetDisable();
			// Disable is called before Enable(true), so the control goes through a full off-on
			// cycle even if it was already enabled.
			field.Chat.Control.Disable();
			field.Chat.Control.Enable(true);
			field.Chat.Control.SetEnable();
            
            NGameObject.NObject.Static.Instance.Field.Chat.Control.TapType = field.MainInterface.Control.MenuContainer.chatType;
			NGameObject.NObject.Static.Instance.Field.Chat.Control.Tab.Change((int)field.MainInterface.Control.MenuContainer.chatType);
			field.Chat.ChatValue = string.Empty;
            field.Chat.Control.selectWhisper = false;
			field.Chat.Control.InputBoxDefaultMessage();
			Chat.Reflash();
            field.MainInterface.Control.MenuContainer.NewChatActive(false, NGameObject.NControl.NChat.Type.All);
		}
	}
}
