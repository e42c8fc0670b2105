/*
 * Handler whose four events, release included, all do nothing, so the button it serves has no
 * effect when pressed.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // 새로운 종족보기
    // UI -> Empty
    public class RaceNext : IHandler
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
            return;
        }
    }
}
