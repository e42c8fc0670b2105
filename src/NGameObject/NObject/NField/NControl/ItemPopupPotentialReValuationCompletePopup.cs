/*
 * Exposes the potential re-valuation complete popup control, with the item whose valuation
 * finished.
 */
using NGameObject.NControl;

using Logic.NFeature;
using NGameObject.NControl.NItemPopup.NData;
namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialReValuationCompletePopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialReValuationCompletePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialReValuationCompletePopup;
			}
		}

		public Item ValuedItem;
	}
}
