/*
 * Exposes the gold leaf shop control, with an NPC handle and a shop list entry kept beside it.
 */
using Logic.NTable.NFlyweight.NShop;
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GoldLeafShop : AObjectControl
	{
		public NGameObject.NControl.GoldLeafShop Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GoldLeafShop;
			}
		}

		public uint npcHandle;
		public ShopList.Flyweight shopListFly;
	}
}
