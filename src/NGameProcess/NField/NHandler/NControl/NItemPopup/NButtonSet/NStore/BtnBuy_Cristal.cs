/*
 * Handles release of a buy button: shows a pending message key if one is set, otherwise closes all
 * item popups and opens the direct-buy popup for the item's CristalShopFly.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStore
{
	public class BtnBuy_Cristal : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_Cristal(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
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
			// Temp.Key is cast to string; a null or empty value lets the purchase continue, and
			// any other value is shown as a message and stops it.
			string key = (string)UIBase.NComponent.Static.Instance.Temp.Key;
			if (string.IsNullOrEmpty(key) == false)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(key);
				return;
			}

			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();

			NGameProcess.NField.NFunction.NStore.NPopup.Common.ShowPopupItemSelectDirectBuy(info.ContentsData.Store.CristalShopFly);
		}
	}
}
