/*
 * Release handler for a character slot that selects the slot's character unless the slot is empty
 * or already selected.
 */
using Logic.NPerform.NGame.NJoin;
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NControl.NCharacterSelect;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NStatic.NFunction;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class SelectCharacter : IHandler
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
            var item = UIBase.NComponent.Static.Instance.Temp.Key as CharacterSlotItem;

            // A slot with no character data ends the press. Temp.Key must hold a
            // CharacterSlotItem, since item is used without a null check.
            if (item.CharacterData == null)
                return;

            var control = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;

            // Pressing the slot that is already selected is skipped.
            if (control.SelectedItem == item)
                return;

            CharacterSelect.SelectCharacter(item.CharacterData.character);
            return;
        }
    }
}
