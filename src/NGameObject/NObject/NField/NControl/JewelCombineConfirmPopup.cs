/*
 * Holds no state and only exposes the jewel combine confirm popup's control by type.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelCombineConfirmPopup : AObjectControl
	{
		public NGameObject.NControl.JewelCombineConfirmPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelCombineConfirmPopup; }
		}
	}
}
