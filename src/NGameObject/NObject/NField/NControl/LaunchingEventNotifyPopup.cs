/*
 * Holds no state; Control casts the attached control to the LaunchingEventNofityPopup type.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class LaunchingEventNotifyPopup : AObjectControl
	{
		public NGameObject.NControl.LaunchingEventNofityPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.LaunchingEventNofityPopup; }
		}
	}
}
