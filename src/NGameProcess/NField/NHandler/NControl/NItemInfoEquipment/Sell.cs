/*
 * Switches the item info popup into sell mode for its focused item.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    using NGameProcess.NField.NFunction;
	
	public class Sell : NBase.NObject.IHandler
	{
		public Sell()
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
			// Do.
            Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (item == null)
				return;
			
			// The sell count starts at the whole stack of the focused item; a null focus exits
			// before the popup changes.
			int stackCount = Logic.NFeature.Item.GetStackCount(item);
			NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.SellCount = stackCount;
			
			int sellPrice = (int) (stackCount * item.Base.Flyweight.SellPrice);
			
			NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Sell);
		}
	}
}
