/*
 * Starts an auction listing for the item focused in the box info popup. Release runs a chain of
 * checks: free trade slots, the item's trade flag, quick slot use and sealing. Any failing check
 * shows a system message and stops. Only when all pass is the standard sale price requested for
 * the item number.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class Auction : NBase.NObject.IHandler
	{
        //+ Construct
		public Auction()
		{
            // Null Process
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null
		}
		public void OnLongDown()
		{
			// Null
		}
		public void OnHover()
		{
			// Null
		}
		public void OnUp()
		{
            NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.Item item = control.BoxInfoPopup.FocusItem;
            int max = Logic.Static.Entity.User.Auction.TotalTradeItemSpaceSize;
            int count = Logic.Static.Entity.User.Auction.TradeSellItemTree.Count;
            bool able = true;
            // Space is full once the listed count reaches the total. For example, with max 10, ten
            // listed items are refused and nine pass.
            if (max <= count)
            {
                able = false;
            }
            if (!able)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_MaxTradeSpaceSizeOver");
                return;
            }
            if (!item.Base.Flyweight.Trade)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_ImpossibleTradeItem");
                return;
            }
            System.Collections.Generic.Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> tree = Logic.Static.Entity.User.QuickSlot.ItemTree;
            // Slots Order0 and Order1 are compared by reference against the item's flyweight, so
            // an item whose flyweight sits in either slot cannot be sold.
            if (tree.ContainsKey((byte)Logic.NTable.NFlyweight.NQuickSlot.QuickSlot.EOrder.Order0) && object.ReferenceEquals(item.Base.Flyweight, tree[(byte)Logic.NTable.NFlyweight.NQuickSlot.QuickSlot.EOrder.Order0]))
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
                return;
            }
            if (tree.ContainsKey((byte)Logic.NTable.NFlyweight.NQuickSlot.QuickSlot.EOrder.Order1) && object.ReferenceEquals(item.Base.Flyweight, tree[(byte)Logic.NTable.NFlyweight.NQuickSlot.QuickSlot.EOrder.Order1]))
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
                return;
            }
            // The sealed check applies only to items that have an Equip record.
            if (!item.Base.Flyweight.Equip.Null)
            {
                if (item.Equip.IsSealed)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellSealedItem");
                    return;
                }
            }
            // A false result from CanUseResponse just ends the press; this handler shows no
            // message of its own.
            if (!control.Auction.CanUseResponse(true))
            {
                return;
            }
            Logic.NPerform.NGame.NAuction.QA_ItemSalesStandardPrice.Send(item.Base.ItemNo);
		}
	}
}
