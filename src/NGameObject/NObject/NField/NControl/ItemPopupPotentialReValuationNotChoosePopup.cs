/*
 * Exposes the loaded object's control as the potential re-valuation not-choose popup control, or
 * null for another type.
 */
using NGameObject.NControl;

using Logic.NFeature;
using NGameObject.NControl.NItemPopup.NData;


namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialReValuationNotChoosePopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialReValuationNotChoosePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialReValuationNotChoosePopup;
			}
		}
	}
}
