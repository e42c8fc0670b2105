/*
 * Handler whose four events, release included, have empty bodies, so pressing its button changes
 * nothing.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // 새로운 종족보기
    // UI -> Empty
    public class RacePrev : IHandler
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
        }
    }
}
