/*
 * Menu button handler that opens the gold-leaf shop entry popup when the button is released. The
 * popup targets the dummy record found by code. If World.IsInstance is true for the user's current
 * world flyweight, a system message is shown instead. Press, long-press and hover do nothing.
 */
using Common;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NGuild;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using UnityEngine;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class GoldleafShop : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			if (World.IsInstance(Logic.Static.Entity.User.Property.World.Flyweight))
			{
				SystemMessage.Notify("GoldLeafShop_UnavailableWorld");
				// Returning here keeps the entry popup from opening while the instance check
				// holds.
				return;
			}

			NFunction.NTransactionSet.NGoldLeafShop.GoldLeafShopEnterPopup.Open(Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode("MapleSeedling"), true);
		}
	}
}
