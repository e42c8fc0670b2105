/*
 * Release handler that chooses which delete popup to open for the selected character. It checks,
 * in order, for a pending deletion, the forced-delete setting and the creation cooldown.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NLobby.NFunction.NUI;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    // 캐릭터 삭제
    // Character가 없을경우에는 진행 안해준다
    public class Delete : IHandler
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
            var control = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;
            if (null == control.SelectedItem )
            {
                SystemMessage.Notify("CharacterDelete_SelectCharacter" );
                return;
            }

            // A character already flagged with joinFlag gets the cancel-delete popup, which shows
            // its leave time.
            if (control.SelectedItem.CharacterData.joinFlag)
            {
                LobbyPopup.OpenCancelDeletePopup(control.SelectedItem.CharacterData.leaveTime);
                return;
            }
            else if (Logic.NConfig.Static.NLogic.Lobby.ForceCharacterDelete)
            {
                // When ForceCharacterDelete is set, the cooldown check is skipped.
                LobbyPopup.OpenDeleteCharacterPopup(control.SelectedItem.CharacterData.charNo);
                return;
            }
            else if ((Swift.Infra.Clock.Static.ServerTime.LocalTime() - control.SelectedItem.CharacterData.createTime).TotalSeconds < Logic.NConfig.Static.NLogic.Lobby.CharacterDeleteCooltimeSec)
            {
                // A character younger than the cooldown gets the wait popup. For example, with a
                // 3600-second cooldown, one created 600 seconds ago by server local time must
                // wait.
                LobbyPopup.OpenDeleteWaitPopup();
                return;
            }

            LobbyPopup.OpenDeleteCharacterPopup(control.SelectedItem.CharacterData.charNo);
            return;
        }

    }
}
