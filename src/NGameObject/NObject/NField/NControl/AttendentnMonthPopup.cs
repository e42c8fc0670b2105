/*
 * Exposes the monthly attendance popup's control, cast from GetControl(), and holds an isForce
 * flag that starts false.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AttendentnMonthPopup : AObjectControl
	{
		public bool isForce;
		public NGameObject.NControl.AttendentnMonthPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AttendentnMonthPopup;
			}
		}
	}
}
