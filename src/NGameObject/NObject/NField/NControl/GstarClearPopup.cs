/*
 * Exposes the loaded object's control as a GstarClearPopup control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    public class GstarClearPopup : AObjectControl
	{
		public GstarClearPopup()
		{

		}

		public NGameObject.NControl.GstarClearPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GstarClearPopup;
			}
		}
	}
}
