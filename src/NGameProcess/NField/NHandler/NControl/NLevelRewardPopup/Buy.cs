/*
 * On release, opens the purchase popup with the product, purchase and local product held by the
 * field's level reward popup. It returns early when the field or that popup is absent.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic.NFunction;
using Static = NGameObject.NObject.Static;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
	public class Buy : IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			var field = Static.Instance.Field;
			if (field == null || field.LevelRewardPopup == null)
				return;

			PurchasePopup.Open(field.LevelRewardPopup.Product, field.LevelRewardPopup.Purchase, field.LevelRewardPopup.LocalProduct);
		}

		public void OnLongDown()
		{
		}
	}
}
