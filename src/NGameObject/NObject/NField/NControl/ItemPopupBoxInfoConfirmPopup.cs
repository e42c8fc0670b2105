/*
 * Exposes the box info confirm popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupBoxInfoConfirmPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupBoxInfoConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupBoxInfoConfirmPopup;
			}
		}

		public Info Info;
	}
}
