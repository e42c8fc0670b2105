/*
 * Holds a shop list entry and a coin lookup table for the gold apple piece shop, whose control is
 * the general Shop control. ItemShop reads through Control, so it needs a loaded control of that
 * type.
 */
using Logic.NTable.NFlyweight.NShop;
using NGameObject.NControl;
using System.Collections.Generic;
using FlyweightItem = Logic.NTable.NFlyweight.NItem.Item;

namespace NGameObject.NObject.NField.NControl
{
	public class GoldApplePieceShop : AObjectControl
	{
		public NGameObject.NControl.Shop Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.Shop;
			}
		}

		public NGameObject.NControl.NTransactionSet.ItemShop ItemShop
		{
			get
			{
                return Control.ItemShop;
            }
		}

		public ShopList.Flyweight shopListFly;
		public Dictionary<FlyweightItem.BinaryFlyweight, FlyweightItem.BinaryFlyweight> CoinTree { get; set; }
	}
}
