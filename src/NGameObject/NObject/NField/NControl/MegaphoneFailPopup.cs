/*
 * Holds no state and gives typed access to the megaphone failure popup's control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class MegaphoneFailPopup : AObjectControl
	{
		public NGameObject.NControl.MegaphoneFailPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.MegaphoneFailPopup; }
		}
	}
}
