/*
 * Confirm button of the damage-effect popup: on release the current choice is saved through
 * DamageEffectPopup.Save and the popup is then closed.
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
    public class Confirm : IHandler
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
            // Save comes before Close so it runs while the popup is still open; the Close handler
            // skips this step.
            NFunction.DamageEffectPopup.Save();
            NFunction.DamageEffectPopup.Close();
        }
    }
}
