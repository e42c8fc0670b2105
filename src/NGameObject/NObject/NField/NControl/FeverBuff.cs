/*
 * Exposes the loaded object's control as a FeverBuff control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class FeverBuff : AObjectControl
	{
		public NGameObject.NControl.FeverBuff Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.FeverBuff;
			}
		}
	}
}
