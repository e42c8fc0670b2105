/*
 * Exposes the box info fail popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupBoxInfoFailPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupBoxInfoFailPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupBoxInfoFailPopup;
			}
		}

		public Info Info;
	}
}
