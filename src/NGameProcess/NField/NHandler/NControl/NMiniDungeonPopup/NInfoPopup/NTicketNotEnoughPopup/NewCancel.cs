/*
 * Release handler for the cancel button of the ticket-shortage dialog. It only deactivates that
 * dialog's game object and leaves the rest of the info popup open. The other input callbacks are
 * empty.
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
    public class NewCancel : IHandler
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
