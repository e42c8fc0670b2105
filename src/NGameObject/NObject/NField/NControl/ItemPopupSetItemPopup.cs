/*
 * Exposes the set item popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupSetItemPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupSetItemPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupSetItemPopup;
			}
		}

		public Info Info;
	}
}
