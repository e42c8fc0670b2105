/*
 * Exposes the item popup control, with the popup data it shows kept beside it.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopup;
			}
		}

		public NGameObject.NControl.NItemPopup.NData.PopupData PopupData;
	}
}
