/*
 * Exposes the potential valuation popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialValuationPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialValuationPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialValuationPopup;
			}
		}

		public Info Info;
	}
}
