/*
 * Exposes the loaded object's control as a FeverMode control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class FeverMode : AObjectControl
	{
		public NGameObject.NControl.FeverMode Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.FeverMode;
			}
		}
	}
}
