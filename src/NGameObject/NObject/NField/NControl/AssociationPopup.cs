/*
 * Exposes the association popup's UI control, cast from GetControl() with as, so a mismatch gives
 * null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AssociationPopup : AObjectControl
	{
		public NGameObject.NControl.AssociationPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AssociationPopup;
			}
		}
	}
}
