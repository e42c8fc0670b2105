/*
 * Release handler that enters the game with the selected character. It rejects an empty selection
 * or a character pending deletion and records start events. A blocked nickname goes to the rename
 * popup instead. Otherwise it updates the loading tip for the character's level and sends the
 * select-character request from a fade-out callback.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NControl.NCharacterSelect;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using UnityEngine;
using Logic.NPerform.NGame.NJoin;
using NGameObject.NControl;
using NGameProcess.NLobby.NFunction;
using UIBase.NComponent;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect
{
    // 캐릭터 선택시 게임시작
    public class StartGame : IHandler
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
            var item = control.SelectedItem;

            if( null == item )
            {
                SystemMessage.Notify("Lobby_SelectCharacter" );
                return;
            }

            // 캐릭터 삭제 대기 중일 경우
            if( item.CharacterData.joinFlag == true )
            {
                SystemMessage.Notify("CharacterDelete_AlreadyDelete" );
                return;
            }
            // Both tracking calls run before the nickname check, so they fire even when the rename
            // popup opens instead of the game starting.
            NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.GAME_START);
            
            NGameObject.NTapjoy.AdjustListener.TrackEvent("ADJUST_EVENT_TOKEN", true);
            var characterData = item.CharacterData;

            if( item.CharacterData.blockNickName == true )
            {
                NGameProcess.NStatic.NFunction.NickNameChangePopup.Open(characterData.charNo);
                return;
            }

            
            // The loading tip is chosen from the character's player level before the fade begins.
            var level = characterData.character.Property.Player.Level.Level;
            NGameProcess.NStatic.NFunction.LoadingTip.UpdateTip(level);

            // Only the request is sent inside the callback, and nothing here fades back in;
            // FadeOut is called with true.
            Fader.FadeoutExecuter fadeout = () =>
            {
                Logic.NPerform.NGame.NJoin.QA_SelectCharacter.Send(characterData.charNo);

            };

            NBase.NObject.Static.Instance.Fader.FadeOut(fadeout, true);
            return;
        }
        
    }
}
