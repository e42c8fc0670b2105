/*
 * Switches from the field map to a whisper chat with one party-list character. OnUp first disables
 * and clears the field map, then unloads the field and world maps. If a chat window exists, it
 * puts the window on the whisper tab addressed to the stored character and updates the tab text,
 * icon and input box. Only after that does it register the target as a whisper recipient. charNo
 * and charName are fixed at construction.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.PartyList
{
	public class Whisper : IHandler
	{
        private ulong charNo = 0;
        private string charName = string.Empty;

		public Whisper(ulong charNo, string charName)
		{
            this.charNo = charNo;
            this.charName = charName;
		}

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
            NGameObject.NControl.FieldMap fieldMapControl = NGameObject.NObject.Static.Instance.Field.FieldMap.Control;

            if (fieldMapControl.IsEnabled())
            {
				fieldMapControl.Disable();
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The map's point and road trees and the control's line and point containers are
            // emptied before the map object itself is unloaded.
            field.FieldMap.PointTree.Clear();
            field.FieldMap.RoadTree.Clear();
            fieldMapControl.LineContainer.Clear();
            fieldMapControl.PointContainer.Clear();
            
            if (field.FieldMap != null)
            {
                Loader<FieldMap>.Unload(field.FieldMap);

                field.FieldMap = null;
            }

            if (field.WorldMap != null)
            {
                Loader<NGameObject.NObject.NField.NControl.WorldMap>.Unload(field.WorldMap);

                field.WorldMap = null;
            }
            
            // Without a chat window the handler stops once the maps are closed.
            if (NGameObject.NObject.Static.Instance.Field.Chat == null)
                return;

            NGameObject.NControl.Chat chatControl = NGameObject.NObject.Static.Instance.Field.Chat.Control;

            // Quick chat is turned off, and the chat control goes through Disable, Enable(true)
            // and SetEnable to reopen it.
            field.Chat.Control.QuickChat.SetDisable();
            field.Chat.Control.Disable();
            field.Chat.Control.Enable(true);
            field.Chat.Control.SetEnable();

            NGameObject.NControl.NChat.Type tapType = NGameObject.NControl.NChat.Type.Whisper;
            // The tab widget and the control's TapType are both set to Whisper so the two agree.
            field.Chat.Control.Tab.Change((int)tapType);
            field.Chat.Control.TapType = tapType;
            field.Chat.Control.InputBoxDefaultMessage();
            NGameProcess.NField.NFunction.NChat.Chat.Reflash();

            //귓말 선택. 이름 강제 포커스...
            field.Chat.Control.selectWhisper = true;
            // These fields tell the chat control which character the input box should address.
            field.Chat.Control.selectWhisperName = charName;
            field.Chat.Control.recvCharNo = charNo;
            field.Chat.ChatValue = string.Empty;//인풋박스에 기본적으로 귓대상 이름을 넣어두기 위해서, 채팅창 값을 초기화해준다음 리프레시.(이후 귓상대등 신규접속했을때는, 리프레시에 인풋박스에 기본 메시지 셋팅)
            string t = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_Chat_TabIcon_Whisper");
            // The whisper tab label is a language template formatted with the target's name as its
            // first argument.
            string n = string.Format(t, field.Chat.Control.selectWhisperName);
            field.Chat.Control.TextTabDefault.SetText(n, false);
            field.Chat.Control.TextTabDefault.SetColor(NGameObject.NControl.NChat.ChatListItem.FONT_ACTIVE_TAB);
            string strTypeIconName = NGameProcess.NField.NFunction.NChat.NMessage.Common.GetTypeIconName(NGameObject.NControl.NChat.Type.Whisper);
            field.Chat.Control.TabIcon.SetSprite(strTypeIconName, false);
            field.Chat.Control.InputBoxDefaultMessagePositionSetting();
            field.Chat.Control.BtnInputBox.GetComponent<UnityEngine.Collider>().enabled = true;

            NGameProcess.NField.NFunction.NChat.Chat.NewChatActive(false, NGameObject.NControl.NChat.Type.All);

            // The target is registered as a whisper recipient only after the chat UI has been set
            // up.
            NGameProcess.NField.NFunction.NChat.Chat.AddSendWhisperUser(field.Chat.Control.recvCharNo, field.Chat.Control.selectWhisperName);
        }
	}
}
