/*
 * Release handler that hands paging of the character slot list to CharacterSelect.PageRight; its
 * other events do nothing.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NControl.NCharacterSelect;
using NGameObject.NObject.NLobby.NControl;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NStatic.NFunction;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class PageRight : IHandler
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
            NGameProcess.NLobby.NFunction.CharacterSelect.PageRight();
            return;
        }
    }
}
