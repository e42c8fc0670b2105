/*
 * Holds no state and gives typed access to the mailbox control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class MailBox : AObjectControl
	{
		public NGameObject.NControl.MailBox Control
		{
			get { return this.GetControl() as NGameObject.NControl.MailBox; }
		}
	}
}
