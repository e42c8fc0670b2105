namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	/// <summary>
	/// Bag beside the event coin shop.
	/// </summary>
	public class EventCoinShopBag : ViewBag
	{
		public override void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UnloadWithBag(field.EventCoinShop);
			field.EventCoinShop = null;
		}
	}
}
