/*
 * Release handler for the nickname field that closes the keyboard and then opens nickname input
 * again.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NStatic;
using UnityEngine;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // 키보드 입력 
    public class NickNameInput : IHandler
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
            // The keyboard is closed before OpenNickNameInput, so input always restarts from a
            // closed keyboard.
            Keyboard.Close();
            CharacterCreate.OpenNickNameInput();
            return;
        }
    }
}
