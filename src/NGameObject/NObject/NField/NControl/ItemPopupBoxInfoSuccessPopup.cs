/*
 * Exposes the box info success popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupBoxInfoSuccessPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupBoxInfoSuccessPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupBoxInfoSuccessPopup;
			}
		}

		public Info Info;
	}
}
