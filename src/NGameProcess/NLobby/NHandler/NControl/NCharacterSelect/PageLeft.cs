/*
 * Release handler for the character select screen that hands paging of the slot list entirely to
 * the lobby CharacterSelect function. It keeps no state of its own, and its down, long-press and
 * hover events do nothing.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NControl.NCharacterSelect;
using NGameObject.NObject.NLobby.NControl;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NLobby.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class PageLeft : IHandler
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

        /// <summary>
        /// Moves to the previous page of character slots.
        /// </summary>
        public void OnUp()
        {
            NGameProcess.NLobby.NFunction.CharacterSelect.PageLeft();
            return;
        }
    }
}
