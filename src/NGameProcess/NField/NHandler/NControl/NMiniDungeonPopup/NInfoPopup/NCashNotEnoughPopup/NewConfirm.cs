/*
 * Button handler for the cash-shortage dialog inside the mini-dungeon info popup. On release it
 * hides that dialog and then opens the crystal charge screen. The press, long-press and hover
 * callbacks do nothing.
 */
using UnityEngine;
using Swift.Infra;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NCashNotEnoughPopup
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
            // The dialog is turned off before the charge screen opens, so it is not still active
            // underneath it.
            objectControl.InfoPopup.CashNotEnoughPopup.gameObject.SetActive(false);
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }
    }
}
