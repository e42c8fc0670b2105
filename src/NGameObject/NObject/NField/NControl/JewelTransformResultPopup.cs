/*
 * Stores the item produced by a jewel transform for the result popup and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelTransformResultPopup : AObjectControl
	{
		public Logic.NFeature.Item ResultItem;

		public NGameObject.NControl.JewelTransformResultPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelTransformResultPopup; }
		}
	}
}
