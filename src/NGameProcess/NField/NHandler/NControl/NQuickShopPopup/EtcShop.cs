/*
 * Opens the general item shop from the quick shop popup when the button is released, then closes
 * the popup. The shop comes from the shop code held by the main menu container.
 */
using NGameObject.NControl.NMainInterface;
using NGameProcess.NField.NFunction.NTransactionSet.NItemShop;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class EtcShop : NBase.NObject.IHandler
	{
		public EtcShop()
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
			// A disabled battler state blocks the shop with the auto move notice, and nothing else
			// changes.
			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			MenuContainer menuContainer = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MenuContainer;
			// The lookup is in two steps: searching by code gives an expiration entry, and
			// searching by that entry's index gives the shop list entry that is opened.
			Logic.NTable.NSubFlyweight.Expiration.Flyweight flyweight =
					Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance
				.ExpirationContainer.Search(menuContainer.EtcShopCode);
			// If either lookup fails, the handler returns silently and leaves the quick shop popup
			// open.
			if (flyweight == null)
			{
				return;
			}
			Logic.NTable.NFlyweight.NShop.ShopList.Flyweight flyweight2 = Logic.NTable.NFlyweight.NShop.ShopList.Static.
					Instance.ExpirationContainer.Search(flyweight.Index.Value) as Logic.NTable.NFlyweight.NShop.ShopList.Flyweight;

			if (flyweight2 == null)
			{
				return;
			}
			ItemShop.NewOpen(flyweight2);
			NGameProcess.NField.NFunction.QuickShopPopup.Close();
		}
	}
}
