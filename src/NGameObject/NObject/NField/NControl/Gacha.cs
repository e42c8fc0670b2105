/*
 * Exposes the loaded object's control as a Gacha control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class Gacha : AObjectControl
	{
		public NGameObject.NControl.Gacha Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.Gacha;
			}
		}
	}
}
