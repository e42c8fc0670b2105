/*
 * Exposes the loaded object's control as a GuildAttendance control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildAttendance : AObjectControl
	{
		public NGameObject.NControl.GuildAttendance Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildAttendance;
			}
		}
	}
}
