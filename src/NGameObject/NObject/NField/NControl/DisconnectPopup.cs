/*
 * Holds the message text shown by the disconnect popup, next to its typed control.
 */
namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class DisconnectPopup : AObjectControl
	{
		public string message = null;

		public NGameObject.NControl.DisconnectPopup Control { get { return GetControl() as NGameObject.NControl.DisconnectPopup; } }
	}
}
