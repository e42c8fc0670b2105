/*
 * Handler for the expedition item-rate button. All four input methods have empty bodies, so no
 * input on this button triggers any action.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl.NExpedition;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using UnityEngine;

    public class BtnItemRate : IHandler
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
        }
    }
}
