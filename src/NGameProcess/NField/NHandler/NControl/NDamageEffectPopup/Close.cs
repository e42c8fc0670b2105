/*
 * Close button of the damage-effect popup: on release it calls DamageEffectPopup.Close alone,
 * whereas the Confirm handler calls Save first, so closing here does not go through Save.
 */
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;

using ClientLogic.Table.NFlyweight.NItem;


using Logic.NTable.NFlyweight.NItem;


using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;

using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NItemInfoEquipment;
using Logic.NFeature;
using NGameObject.NObject.NField.NControl.NCommon;
using NGameObject.NControl;
using Logic.NTable.NFlyweight;

namespace NGameProcess.NField.NHandler.NControl.NDamageEffectPopup
{
    public class Close : IHandler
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
            // Down, long-down and hover are empty; only release closes the popup.
            NFunction.DamageEffectPopup.Close();
        }
    }
}
