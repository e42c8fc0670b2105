/*
 * On button release, checks whether the user can pay the initialize cost for the selected
 * starforce item and opens one of two popups. It works out the money shortfall and, when the cost
 * names an item, the item count shortfall. Any shortfall opens the lack popup with both amounts;
 * otherwise the ask popup opens.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
using Logic.NTable.NFlyweight.NUpgrade;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
	public class OpenInitializeAskPopup : IHandler
	{
		public 	OpenInitializeAskPopup()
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NFeature.Item item = StarforceUpgrade.SelectedItem;
			// Without a selected item or a cost entry, the press does nothing.
			if( item == null )
				return;
			
			var cost = Logic.NTable.NFlyweight.NUpgrade.InitializeCost.Static.Instance.Cost;
			if( cost == null )
				return;
			
			ulong lackMoney = 0ul;
			int lackItem = 0;

			if( ( cost.Money.Value > Logic.Static.Entity.User.Bag.Money ) )
			{
				// Only reached when the cost exceeds the money held, so the unsigned subtraction
				// stays positive; a cost of 500 against 320 gives 180.
				lackMoney = (ulong)cost.Money.Value - (ulong)Logic.Static.Entity.User.Bag.Money;
			}
			if( cost.Item != null )
			{
				int itemCount = 0;
				Logic.NFeature.NProperty.Bag.Sort sort = null;
				Logic.Static.Entity.User.Bag.SortTree.TryGetValue( cost.Item, out sort );
				// An item with no SortTree entry counts as zero held.
				if( sort != null )
					itemCount = sort.StackCount;
				
				if( ( cost.ItemCount.Value > itemCount ) )
				{
					lackItem = cost.ItemCount.Value - itemCount;
				}
			}
			
			if( ( 0ul < lackMoney ) || ( 0 < lackItem ) )
			{
				NFunction.StarforceUpgrade.OpenInitializeLackPopup( lackMoney, lackItem );
			}
			else
			{
				NFunction.StarforceUpgrade.OpenInitializeAskPopup();
			}
		}
	}
}
