/*
 * Release handler that leaves character select for race selection behind a fade, but only while a
 * free slot remains.
 */
using UnityEngine;
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class Create : IHandler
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
            // Slots count as full once the character count reaches the slot count; for example, 3
            // characters in 3 slots opens the slot-full popup.
            if (Logic.Static.Entity.Account.CharacterTree.Count >= Logic.Static.Entity.Account.CharacterSlotCount)
            {
                LobbyPopup.OpenSlotFullPopup();
                return;
            }

            // When the fade-out calls back, the select control is disabled and race selection
            // opens before the fade-in.
            Fader.FadeoutExecuter fadeout = () =>
            {
                NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control.Disable();
                RaceSelect.Open();
                Fader.LoadChecker fadein = null;
                Fader.OnFinishCallback end = null;
                NBase.NObject.Static.Instance.Fader.FadeIn(fadein, end);
            };
            NBase.NObject.Static.Instance.Fader.FadeOut(fadeout);
            return;
        }

    }
}
