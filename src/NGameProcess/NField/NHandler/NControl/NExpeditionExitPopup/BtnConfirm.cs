/*
 * Leaves the expedition. It sends a respawn request built from the player's current terrain index,
 * x position truncated to an int and base direction, then closes the expedition timer and unloads
 * the exit popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionExitPopup
{
    using Logic.NPerform.NGame.NWorld;
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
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
            // Casting x to int drops the fraction; for example, 12.7 becomes 12.
            CQ_Respawn.Send(toy.ActionNew.Walker.Terrain.Index, (int) toy.ActionNew.Walker.Absolute.x, toy.ActionNew.BaseDirection, false);
            global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
            field.MainInterface.Control.ExpeditionTimer.Close();
            Loader<global::NGameObject.NObject.NField.NControl.ExpeditionExitPopup>.Unload(field.ExpeditionExitPopup);
            // The field reference is cleared after the unload, as in the cancel button.
            field.ExpeditionExitPopup = null;
        }
    }
}
