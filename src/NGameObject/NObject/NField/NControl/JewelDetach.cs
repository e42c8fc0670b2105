/*
 * Holds no state and gives typed access to the jewel detach control.
 */
using GameControl = NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class JewelDetach : AObjectControl
	{

		public NGameObject.NControl.JewelDetach Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelDetach; }
		}
	}
}
