/*
 * Opens the gacha shop and closes the quick shop popup, without the battler or world checks that
 * the other quick shop buttons make.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class GachaShop : NBase.NObject.IHandler
	{
		public GachaShop()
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
			Gacha.OpenGachaShop();
			NGameProcess.NField.NFunction.QuickShopPopup.Close();
		}
	}
}
