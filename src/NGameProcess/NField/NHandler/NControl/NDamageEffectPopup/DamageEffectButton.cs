/*
 * Handles a press on one damage-effect option: the index carried by the pressed button is stored
 * on the field's popup object and the popup is redrawn for that index.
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
    public class DamageEffectButton : IHandler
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
            Field field = NGameObject.NObject.Static.Instance.Field;

            // If the field, its popup or the popup's control is missing, the press is ignored.
            if (null == field || null == field.DamageEffectPopup || null == field.DamageEffectPopup.Control)
            {
                return;
            }

            // The pressed button's Key is read as the option index; the stored TempIndex is what
            // UpdateUI is then given.
            field.DamageEffectPopup.TempIndex = (int)UIBase.NComponent.Static.Instance.Temp.Key;

            NFunction.DamageEffectPopup.UpdateUI(field.DamageEffectPopup.TempIndex);
        }
    }
}
