/*
 * Exposes the gold leaf buy popup control and keeps a shop entry index, an array index and a
 * price, all starting at zero.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GoldLeafShopBuyPopup : AObjectControl
	{
		public NGameObject.NControl.GoldLeafShopBuyPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GoldLeafShopBuyPopup;
			}
		}

		public int shopFlyIndex = 0;
		public ushort shopArrayIndex = 0;
		public int price = 0;
	}
}
