/*
 * Opens the gold apple piece shop from the quick shop popup, then closes the popup. The shop code
 * comes from the logic configuration, not from the menu container.
 */
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class GoldApplePieceShop : NBase.NObject.IHandler
	{
		public GoldApplePieceShop()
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
			// A disabled battler state stops the handler here with the auto move notice.
			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			string goldApplePieceShopCode = Logic.NConfig.Static.NLogic.GoldApple.GoldApplePieceShopCode;
			// Searching by code gives an expiration entry; its index is then searched to get the
			// shop list entry. A failure at either step returns quietly and leaves the popup open.
			Logic.NTable.NSubFlyweight.Expiration.Flyweight flyweight =
					Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance
				.ExpirationContainer.Search(goldApplePieceShopCode);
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
			NGameProcess.NField.NFunction.NTransactionSet.NItemShop.GoldApplePieceShop.NewOpen(flyweight2);
			NGameProcess.NField.NFunction.QuickShopPopup.Close();
		}
	}
}
