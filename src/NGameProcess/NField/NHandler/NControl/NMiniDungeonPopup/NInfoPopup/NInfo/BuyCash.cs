/*
 * Release handler that opens the crystal charge screen directly and leaves the surrounding
 * mini-dungeon info popup as it is. The other input callbacks are empty.
 */
using UnityEngine;
using ClientLogic.Table;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
    public class BuyCash : IHandler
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
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }
    }
}
