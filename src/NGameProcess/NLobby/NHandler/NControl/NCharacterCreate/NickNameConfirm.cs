/*
 * Checks the nickname typed during character creation, then either defers to the burning-event
 * popup or sends the creation request. The input is cleaned, checked for emptiness and, for
 * non-developer accounts, checked against the name pattern and the slang vocabulary. It is then
 * held to the configured length limits and to a pending-request flag. When a burning character is
 * active and the apply number is 0, the nickname is saved in lobby config for the popup's Ok and
 * Cancel handlers.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NLobby.NFunction.NUI;
using NGameProcess.NStatic;
using UnityEngine;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    public class NickNameConfirm : IHandler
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
            var control = lobby.CharacterCreate2.Control;
            // A missing or destroyed job item makes the press do nothing, and no message is shown.
            if (!control.SelectedJobItem)
            {
                return;
            }
            var nickname = control.NickName.Trim();

            // Tabs and newlines inside the name are removed after the ends are trimmed, so a\tb
            // becomes ab.
            nickname = nickname.Replace("\t", string.Empty);
            nickname = nickname.Replace("\n", string.Empty);
            nickname = nickname.Replace("\r\n", string.Empty);

            if (string.IsNullOrEmpty(nickname))
            {
                SystemMessage.Notify("CharacterCreate_EmptyNickName");
                return;
            }

            // Developer accounts skip the pattern and slang checks but still face the length
            // limits and the pending-request check.
            if (!Logic.Static.Entity.Developer)
            {
                var isNickNameRegular = NBase.NObject.Static.Instance.Regular.IsNameRegular(nickname);
                if (false == isNickNameRegular)
                {
                    SystemMessage.Notify("NickName_Create_NotRegular");
                    return;
                }

                // The slang check gets the lowercase name, and CheckBlackList must return true for
                // the name to pass.
                var lowerNickname = nickname.ToLower();
                var vocabulary = ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance.Vocabulary;
                var isVocabularyNickname = vocabulary.CheckBlackList(lowerNickname);

                if (!isVocabularyNickname)
                {
                    SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }
            }

            // Length is counted in UTF-16 characters of the cleaned name. Both a name that is too
            // short and one that is too long open the same popup.
            if (nickname.Length < Logic.NConfig.Static.NLogic.Lobby.MinCharacterNameLength)
            {
                LobbyPopup.OpenWrongNickPopup();
                return;
            }
            if (nickname.Length > Logic.NConfig.Static.NLogic.Lobby.MaxCharacterNameLength)
            {
                LobbyPopup.OpenWrongNickPopup();
                return;
            }

            // sendCreate stays set once a request goes out, so repeated presses only show a wait
            // notice.
            if (control.NickNameDialog.sendCreate)
            {
                SystemMessage.Notify("CharacterCreate_Respon_Wait");
                return;
            }

            var burningEventChar = NGameProcess.NStatic.NFunction.BurningCharacter.GetActive();
            var applyCharNo = NGameProcess.NStatic.NFunction.BurningCharacter.GetApplyCharNo();

            // An active burning character with apply number 0 defers creation: the popup's Ok or
            // Cancel handler later sends the request with the nickname stored here. This path
            // returns before Keyboard.Close.
            if( burningEventChar != null && applyCharNo == 0 )
            {
                NGameObject.NObject.Lobby Lobby = NGameObject.NObject.Static.Instance.Lobby;

                NGameProcess.NLobby.NFunction.BurningEventPopup.Open(false);
                    
                Logic.NConfig.Static.NLogic.Lobby.CreateCharacterNickName = nickname;
                return;
            }
            else
            {

                control.NickNameDialog.sendCreate = true;
                var job = control.SelectedJobItem.JobFlyweight.Index.Value;
                var genderFlyweight = control.CustomizeDialog.GenderFlyweight.Index.Value;

                NGameProcess.NLobby.NFunction.CharacterCreate.GetCustomizeItem();
                
                Logic.NPerform.NGame.NJoin.QA_CreateCharacter.Send(job, genderFlyweight, nickname, control.CustomizeDialog.CustomItem.Body, control.CustomizeDialog.CustomItem.Cloth, control.CustomizeDialog.CustomItem.Face, control.CustomizeDialog.CustomItem.Hair, control.CustomizeDialog.CustomItem.HairColor, control.CustomizeDialog.CustomItem.Top, control.CustomizeDialog.CustomItem.Bottom, control.CustomizeDialog.CustomItem.Shoes, control.CustomizeDialog.CustomItem.LensColor, control.CustomizeDialog.CustomItem.Ear, 0 );


                NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.CHARACTER_ID_CREATE);
            }
            // The keyboard is closed only after a request is sent; every earlier return leaves it
            // as it was.
            Keyboard.Close();
        }
    }
}
