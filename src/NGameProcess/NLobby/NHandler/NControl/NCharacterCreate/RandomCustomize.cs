/*
 * Release handler that randomizes the customization of the character-creation creature through
 * CharacterCreate.RandomCustomize.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    public class RandomCustomize : IHandler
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

            // If the creation scene has no creature yet, the press does nothing rather than
            // passing null on.
            if (null == lobby.CharacterCreate2.Creature)
                return;

            CharacterCreate.RandomCustomize( lobby.CharacterCreate2.Creature );
            return;
        }
    }
}
