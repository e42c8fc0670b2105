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
        /// Page button handler for the character slot list; it calls CharacterSelect.PageRight.
        /// </summary>
        public void OnUp()
        {
            NGameProcess.NLobby.NFunction.CharacterSelect.PageRight();
            return;
        }
    }
}
