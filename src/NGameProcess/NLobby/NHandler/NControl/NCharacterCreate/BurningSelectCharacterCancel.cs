/*
 * Release handler for declining in the burning-event popup. It closes the popup, then sends the
 * character-creation request with the nickname saved earlier in lobby config, the selected job,
 * the gender and the customize items, and records a create event in the user funnel.
 */
using System;
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    
    public class BurningSelectCharacterCancel : IHandler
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

            // Marks the request as sent; NickNameConfirm checks this flag and refuses another
            // submission while it is set.
            control.NickNameDialog.sendCreate = true;
            string nickname = Logic.NConfig.Static.NLogic.Lobby.CreateCharacterNickName;
            var job = control.SelectedJobItem.JobFlyweight.Index.Value;
            var genderFlyweight = control.CustomizeDialog.GenderFlyweight.Index.Value;

            NGameProcess.NLobby.NFunction.CharacterCreate.GetCustomizeItem();
            // GetCustomizeItem runs first so CustomItem is filled before its fields are read. The
            // trailing 0 is where the Ok handler passes the burning character's index.
            Logic.NPerform.NGame.NJoin.QA_CreateCharacter.Send(job, genderFlyweight, nickname, control.CustomizeDialog.CustomItem.Body, control.CustomizeDialog.CustomItem.Cloth, control.CustomizeDialog.CustomItem.Face, control.CustomizeDialog.CustomItem.Hair, control.CustomizeDialog.CustomItem.HairColor, control.CustomizeDialog.CustomItem.Top, control.CustomizeDialog.CustomItem.Bottom, control.CustomizeDialog.CustomItem.Shoes, control.CustomizeDialog.CustomItem.LensColor, control.CustomizeDialog.CustomItem.Ear, 0 );

            NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.CHARACTER_ID_CREATE);
            return;
        }
    }
}
