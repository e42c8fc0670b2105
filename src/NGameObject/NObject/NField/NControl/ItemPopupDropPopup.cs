/*
 * Exposes the drop popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupDropPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupDropPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupDropPopup;
			}
		}

		public Info Info;
	}
}
