/*
 * Closes the potential valuation result popup when its confirm control is released, unloading the
 * popup and clearing the field's reference to it.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationCompletePopup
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
            Field field = Static.Instance.Field;            
            Loader<ValuationCompletePopup>.Unload(field.ValuationCompletePopup);
            // Clearing the field leaves no reference to the unloaded popup behind.
            field.ValuationCompletePopup = null;
        }
    }
}
