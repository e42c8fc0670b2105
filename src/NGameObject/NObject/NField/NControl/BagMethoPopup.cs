using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	/// <summary>
	/// Field-side holder whose Control casts the loaded control to BagMethoPopup.
	/// </summary>
	public class BagMethoPopup : AObjectControl
	{
		public NGameObject.NControl.BagMethoPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.BagMethoPopup;
			}
		}
	}
}
