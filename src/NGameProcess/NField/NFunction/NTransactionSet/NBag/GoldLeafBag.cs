namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	/// <summary>
	/// Bag beside the gold leaf shop.
	/// </summary>
	public class GoldLeafBag : ViewBag
	{
		public override void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UnloadWithBag(field.GoldLeafShop);
			field.GoldLeafShop = null;
		}
	}
}
