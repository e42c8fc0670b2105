/*
 * Exposes the loaded object's control as the potential re-valuation confirm popup control, or null
 * for another type.
 */
using NGameObject.NControl;

using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialReValuationConfirmPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialReValuationConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialReValuationConfirmPopup;
			}
		}
	}
}
