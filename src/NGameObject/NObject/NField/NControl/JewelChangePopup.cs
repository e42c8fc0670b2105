/*
 * Keeps the item before and the item after a jewel change, so the popup can show both, and exposes
 * its control.
 */
using GameControl = NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class JewelChangePopup : AObjectControl
	{
		public Logic.NFeature.Item beforeItem;
		public Logic.NFeature.Item afterItem;

		public NGameObject.NControl.JewelChangePopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelChangePopup; }
		}
	}
}
