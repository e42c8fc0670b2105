/*
 * Closes the potential valuation popup on cancel by unloading it through the UI loader and setting
 * the field's reference to null.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup
{
    public class Cancel : IHandler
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
            Loader<PotentialValuationPopup>.Unload(field.PotentialValuationPopup);
            // Setting it to null marks that no valuation popup is open anymore.
            field.PotentialValuationPopup = null;
        }
    }
}
