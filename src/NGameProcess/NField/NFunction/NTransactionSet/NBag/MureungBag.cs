namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	/// <summary>
	/// Bag beside the item shop when it sells for mulung coins; it closes the shop as the shop bag
	/// does, with no sell picks left behind.
	/// </summary>
	public class MureungBag : ViewBag
	{
		public override void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.Shop.ItemShop.PageSell.SelectList.Clear();
			field.Shop.SelectList.Clear();
			UnloadWithBag(field.Shop);
			field.Shop = null;
		}
	}
}
