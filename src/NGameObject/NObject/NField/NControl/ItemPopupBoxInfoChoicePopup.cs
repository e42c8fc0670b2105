/*
 * Exposes the box info choice popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupBoxInfoChoicePopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupBoxInfoChoicePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupBoxInfoChoicePopup;
			}
		}

		public Info Info;
	}
}
