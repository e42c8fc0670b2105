/*
 * Acknowledges a failed expedition by sending a respawn request from the player's terrain index,
 * truncated x position and base direction. It then closes the fail popup through its static Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionFailPopup
{
    using Logic.NPerform.NGame.NWorld;
    using NBase.NObject;
    using NGameObject.NObject.NField;
    using System;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class BtnConfirm : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NGameObject.NObject.NField.Agent toy = NGameObject.NObject.Static.Instance.Field.PC;
            CQ_Respawn.Send(toy.ActionNew.Walker.Terrain.Index, (int) toy.ActionNew.Walker.Absolute.x, toy.ActionNew.BaseDirection, false);
            NGameObject.NObject.NField.NControl.ExpeditionFailPopup.Close();
        }
    }
}
