/*
 * Exposes the item upgrade popup control, with the popup data it shows kept beside it.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupUpgradePopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupUpgradePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupUpgradePopup;
			}
		}

		public NGameObject.NControl.NItemPopup.NData.PopupData PopupData;
	}
}
