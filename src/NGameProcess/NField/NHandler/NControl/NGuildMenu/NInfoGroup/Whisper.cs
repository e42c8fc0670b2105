/*
 * Starts a whisper to a guild member picked from the guild menu's member list. It closes the guild
 * menu control and reads the chosen GuilderListItem from the shared UI Temp slot. It then reopens
 * the chat control and switches it to the whisper tab. The target's name and character number are
 * stored on the chat control, and the tab caption and icon are set. The target is also registered
 * as a whisper recipient. Last, the guild menu is unloaded and the Field's GuildMenu slot is
 * cleared.
 */
using System;
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;
using Swift;
using NGameProcess.NField;
using NUI = NGameProcess.NField.NFunction.NResource.NUI;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class Whisper : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Field field = NObject.Static.Instance.Field;

            NGameObject.NControl.GuildMenu guildControl = NObject.Static.Instance.Field.GuildMenu.Control;
            if (guildControl.IsEnabled())
                guildControl.Disable();

            // The pressed list row is passed through UIBase's shared Temp key, so this must run
            // while Temp still holds that GuilderListItem.
            NGameObject.NControl.NGuildMenu.GuilderListItem item = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NGuildMenu.GuilderListItem;
            // A member without view data has no character name to whisper to, so the handler stops
            // here. The guild menu control is already disabled at this point.
            if (item.Guilder == null || item.Guilder.viewData == null)
                return;
            if (NObject.Static.Instance.Field.Chat == null)
                return;

            // Quick chat is switched off, and the chat control is turned off and back on so the
            // whisper setup below works on an open chat window.
            NObject.Static.Instance.Field.Chat.Control.QuickChat.SetDisable();
            NObject.Static.Instance.Field.Chat.Control.Disable();
            NObject.Static.Instance.Field.Chat.Control.Enable();
            NObject.Static.Instance.Field.Chat.Control.SetEnable();

            NGameObject.NControl.Chat chatControl = NObject.Static.Instance.Field.Chat.Control;
            chatControl.SetEnable();

            NGameObject.NControl.NChat.Type tabType = NGameObject.NControl.NChat.Type.Whisper;
            // The tab widget and the stored TapType are set to the same whisper type so the two
            // agree.
            field.Chat.Control.Tab.Change((int)tabType);
            field.Chat.Control.TapType = tabType;
            field.Chat.Control.InputBoxDefaultMessage();

            NGameProcess.NField.NFunction.NChat.Chat.Reflash();

            // selectWhisper, the target name and recvCharNo together mark the chat as a whisper to
            // this member. ChatValue is cleared so no earlier draft stays in the box.
            field.Chat.Control.selectWhisper = true;
            field.Chat.Control.selectWhisperName = item.Guilder.viewData.charName;
            field.Chat.Control.recvCharNo = item.Guilder.charNo;
            field.Chat.ChatValue = string.Empty;

            string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_Chat_TabIcon_Whisper");
            // The language entry is a format template, and its {0} is filled with the target's
            // character name.
            string whisper = string.Format(msg, field.Chat.Control.selectWhisperName);
            field.Chat.Control.TextTabDefault.SetText(whisper);
            field.Chat.Control.TextTabDefault.SetColor(NGameObject.NControl.NChat.ChatListItem.FONT_ACTIVE_TAB);

            string chatIconName = NGameProcess.NField.NFunction.NChat.NMessage.Common.GetTypeIconName(NGameObject.NControl.NChat.Type.Whisper);
            field.Chat.Control.TabIcon.SetSprite(chatIconName);
            field.Chat.Control.InputBoxDefaultMessagePositionSetting();
            field.Chat.Control.BtnInputBox.GetComponent<Collider>().enabled = true;

            NFunction.NChat.Chat.NewChatActive(false);
            // Adds the recipient's number and name to the chat function's list of whisper targets.
            NFunction.NChat.Chat.AddSendWhisperUser(field.Chat.Control.recvCharNo, field.Chat.Control.selectWhisperName);

            // The guild menu is unloaded only after everything has been read from it. Its Field
            // slot is set to null so code that checks field.GuildMenu sees it as closed.
            NUI.Loader<NGameObject.NObject.NField.NControl.GuildMenu>.Unload(field.GuildMenu);
            field.GuildMenu = null;
        }
    }
}
