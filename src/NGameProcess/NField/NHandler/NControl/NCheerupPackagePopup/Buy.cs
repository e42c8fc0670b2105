namespace NGameProcess.NField.NHandler.NControl.NCheerupPackagePopup
{
	/// <summary>
	/// Buy button of the cheer-up package offer: the purchase popup opens for the offered product
	/// with its store listing, and the offer closes. Without a purchase entry or a store listing
	/// nothing opens.
	/// </summary>
	public class Buy : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.CheerupPackagePopup == null)
				return;

			Logic.NTable.NDynamic.EventPackage.Product product = field.CheerupPackagePopup.Product;
			Logic.NTable.NDynamic.Purchase purchase = Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(product.Package);
			if (purchase == null)
				return;
			NGameObject.NPurchase.LocalizedProduct localProduct = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchase.Code);
			if (localProduct == null)
				return;

			NGameProcess.NStatic.NFunction.PurchasePopup.Open(product, purchase, localProduct);
			NGameProcess.NField.NFunction.CheerupPackagePopup.Close();
		}
	}
}
