/*
 * From the quick shop popup, opens the gold leaf shop entry popup for the dummy with code
 * MapleSeedling and closes the quick shop popup. The action is refused while the user is in an
 * instance world.
 */
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class GoldleafShop : NBase.NObject.IHandler
	{
		public GoldleafShop()
		{
		}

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
			// Only the world is checked here; there is no battler check as in the item shop
			// buttons.
			bool isInstance = World.IsInstance(Logic.Static.Entity.User.Property.World.Flyweight);
			if (isInstance)
			{
				SystemMessage.Notify("GoldLeafShop_UnavailableWorld");
				return;
			}
			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight =
					Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance
				.BinaryContainer.SearchCode("MapleSeedling");
			GoldLeafShopEnterPopup.Open(flyweight, true);
			NGameProcess.NField.NFunction.QuickShopPopup.Close();
		}
	}
}
