/*
 * Opens the party-invite popup with the selected user's character name. When no entry is selected,
 * it instead reports a not-selected message both as a system notice and as a chat system line.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NChat;

namespace NGameProcess.NField.NHandler.NControl.NUserList
{
    public class PartyInvite : global::NBase.NObject.IHandler
    {
        public PartyInvite()
        {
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
            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            if (false == control.UserListSet.Selected)
            {
                // The message type comes from the system message table and the text from the
                // language table, both looked up by the same code.
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_ItemNotSelected");
                Language.BinaryFlyweight languageSelectParty = Language.Static.Instance.Container.SearchCode("UserList_ItemNotSelected");
                SystemMessage.Notify(languageSelectParty.Msg.Value, messageFlyweight.MessageType.Flyweight);
                Chat.AddSystem(languageSelectParty.Msg.Value);
                return;
            }

            // SelectUserData is read only after the Selected check has passed.
            control.UserListSet.UserListPopup.Open(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyInvite, control.UserListSet.SelectUserData.CharName);
        }
    }
}
