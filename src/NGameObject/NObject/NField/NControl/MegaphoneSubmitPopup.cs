/*
 * Keeps the focus item for the megaphone submit popup and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class MegaphoneSubmitPopup : AObjectControl
	{
		public Logic.NFeature.Item FocusItem;

		public NGameObject.NControl.MegaphoneSubmitPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.MegaphoneSubmitPopup; }
		}
	}
}
