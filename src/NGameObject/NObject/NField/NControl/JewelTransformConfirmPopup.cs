/*
 * Holds no state and only exposes the jewel transform confirm popup's control by type.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelTransformConfirmPopup : AObjectControl
	{
		public NGameObject.NControl.JewelTransformConfirmPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelTransformConfirmPopup; }
		}
	}
}
