namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	/// <summary>
	/// Bag beside the gold apple piece shop.
	/// </summary>
	public class GoldApplePieceShopBag : ViewBag
	{
		public override void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UnloadWithBag(field.GoldApplePieceShop);
			field.GoldApplePieceShop = null;
		}
	}
}
