/*
 * Release handler for confirming customization. It requires a chosen job, raises the nickname
 * dialog above the customize dialog, hides customization, shows the nickname dialog, opens
 * nickname input and records a funnel event.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NLobby.NFunction.NUI;
using NGameProcess.NStatic;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // CustomizeCheck Btn event
    public class CustomizeConfirm : IHandler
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
            var lobby = NGameObject.NObject.Static.Instance.Lobby;
            var control = lobby.CharacterCreate2.Control;

            if( null == control.SelectedJobItem ) {
                SystemMessage.Notify("CharacterCreate_SelectClass");
                return;
            }
            // The two panel depths are swapped only when customize sits above nickname. For
            // example, customize 5 and nickname 3 become 3 and 5, so the nickname panel draws on
            // top; ReturnCustomize does the reverse swap.
            if( control.CustomizeDialog.Panel.depth > control.NickNameDialog.Panel.depth ) {
                int temp = control.NickNameDialog.Panel.depth;
                control.NickNameDialog.Panel.depth = control.CustomizeDialog.Panel.depth;
                control.CustomizeDialog.Panel.depth = temp;
            }

            CharacterCreate.HideCustomizeDialog();
            CharacterCreate.ShowNickNameDialog();

            // 닉네임 입력창을 띄워준다
            CharacterCreate.OpenNickNameInput();

            NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.CHARACTER_CREATE);

            return;
        }
    }
}
