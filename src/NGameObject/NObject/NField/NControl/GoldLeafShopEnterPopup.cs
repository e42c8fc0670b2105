/*
 * Exposes the gold leaf shop enter popup control and keeps a dummy flyweight and a look-direction
 * flag that starts false.
 */
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NDummy;

namespace NGameObject.NObject.NField.NControl
{
	public class GoldLeafShopEnterPopup : AObjectControl
	{
		public NGameObject.NControl.GoldLeafShopEnterPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GoldLeafShopEnterPopup;
			}
		}

		public Dummy.BinaryFlyweight DummyFlyweight;
		public bool LookDirection = false;
	}
}
