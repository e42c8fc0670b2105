/*
 * Release handler for accepting in the burning-event popup. It closes the popup and looks up the
 * active burning character. If there is one, it sends the character-creation request with the
 * stored nickname, the selected job, the gender, the customize items and that character's index,
 * then records a create event in the user funnel.
 */
using System;
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    
    public class BurningSelectCharacterOk : IHandler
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
            NGameProcess.NLobby.NFunction.BurningEventPopup.Close();
            var lobby = NGameObject.NObject.Static.Instance.Lobby;
            var control = lobby.CharacterCreate2.Control;

            var burningEventChar = NGameProcess.NStatic.NFunction.BurningCharacter.GetActive();

            // With no active burning character, the popup stays closed and nothing is sent.
            // sendCreate stays unset, so the nickname can be confirmed again.
            if (burningEventChar == null)
                return;

            var Lobby = NGameObject.NObject.Static.Instance.Lobby;
            string nickname = Logic.NConfig.Static.NLogic.Lobby.CreateCharacterNickName;
            control.NickNameDialog.sendCreate = true;
            var job = control.SelectedJobItem.JobFlyweight.Index.Value;
            var genderFlyweight = control.CustomizeDialog.GenderFlyweight.Index.Value;

            NGameProcess.NLobby.NFunction.CharacterCreate.GetCustomizeItem();
            // The last argument is the burning character's index, where the cancel path passes 0.
            Logic.NPerform.NGame.NJoin.QA_CreateCharacter.Send(job, genderFlyweight, nickname, control.CustomizeDialog.CustomItem.Body, control.CustomizeDialog.CustomItem.Cloth, control.CustomizeDialog.CustomItem.Face, control.CustomizeDialog.CustomItem.Hair, control.CustomizeDialog.CustomItem.HairColor, control.CustomizeDialog.CustomItem.Top, control.CustomizeDialog.CustomItem.Bottom, control.CustomizeDialog.CustomItem.Shoes, control.CustomizeDialog.CustomItem.LensColor, control.CustomizeDialog.CustomItem.Ear, burningEventChar.Index.Value );


            NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.CHARACTER_ID_CREATE);
            return;
        }
    }
}
