/*
 * Exposes the box info choice-confirm popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupBoxInfoChoiceConfirmPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupBoxInfoChoiceConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupBoxInfoChoiceConfirmPopup;
			}
		}

		public Info Info;
	}
}
