/*
 * Opens the item shop registered under the code MureungShop and closes the quick shop popup. It
 * uses the same battler check and the same two-step shop lookup as the other item shop buttons.
 */
using NGameProcess.NField.NFunction.NTransactionSet.NItemShop;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class MureungShop : NBase.NObject.IHandler
	{
		public MureungShop()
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
			// A disabled battler blocks the shop with the auto move notice.
			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			Logic.NTable.NSubFlyweight.Expiration.Flyweight flyweight =
					Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance
				.ExpirationContainer.Search("MureungShop");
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
