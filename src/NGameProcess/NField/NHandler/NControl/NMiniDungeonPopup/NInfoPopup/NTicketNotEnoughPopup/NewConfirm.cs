/*
 * Confirm button of the ticket-shortage dialog. On release it deactivates the dialog exactly as
 * the cancel button does and does nothing further, unlike the cash-shortage dialog's confirm.
 */
using UnityEngine;
using ClientLogic.Table;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NTicketNotEnoughPopup
{
    public class NewConfirm : IHandler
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
            global::NGameObject.NControl.NewMiniDungeonPopup objectControl = Static.Instance.Field.NewMiniDungeonPopup.Control;
            objectControl.InfoPopup.TicketNotEnoughPopup.gameObject.SetActive(false); 
        }
    }
}
