/*
 * Release handler for going back from nickname entry to customization. It puts the customize panel
 * above the nickname panel, hides the nickname dialog, shows the customize dialog and closes the
 * keyboard.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NStatic;
using UnityEngine;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // 처음으로 돌아가기
    public class ReturnCustomize : IHandler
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
            // The depths are swapped only if nickname sits above customize. For example, customize
            // 3 and nickname 5 become 5 and 3, which mirrors CustomizeConfirm.
            if( control.CustomizeDialog.Panel.depth < control.NickNameDialog.Panel.depth ) {
                int temp = control.NickNameDialog.Panel.depth;
                control.NickNameDialog.Panel.depth = control.CustomizeDialog.Panel.depth;
                control.CustomizeDialog.Panel.depth = temp;
            }
            CharacterCreate.HideNickNameDialog();
            CharacterCreate.ShowCustomizeDialog();

            Keyboard.Close();
            return;
        }
    }
}
