/*
 * Holds no state and gives typed access to the launching event reward control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class LaunchingEventReward : AObjectControl
	{
		public NGameObject.NControl.LaunchingEventReward Control
		{
			get { return this.GetControl() as NGameObject.NControl.LaunchingEventReward; }
		}
	}
}
