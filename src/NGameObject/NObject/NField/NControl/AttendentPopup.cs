/*
 * Exposes the attendance popup's UI control, cast from GetControl() with as, so a mismatch gives
 * null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AttendentPopup : AObjectControl
	{
		public NGameObject.NControl.AttendentPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AttendentPopup;
			}
		}
	}
}
