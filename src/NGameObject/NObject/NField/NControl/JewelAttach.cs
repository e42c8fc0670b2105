/*
 * Keeps the item-popup info that the jewel attach control shows, and gives typed access to that
 * control.
 */
using GameControl = NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class JewelAttach : AObjectControl
	{
		public GameControl.NItemPopup.NData.Info Info;	

		public NGameObject.NControl.JewelAttach Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelAttach; }
		}
	}
}
