/*
 * Checks whether the focused item may be put up for auction, and if every check passes, sends a
 * standard-price query for it. The checks run in order: a free trade slot, the tradable flag, not
 * registered in quick slot 0 or 1, not a sealed equipment item, and the auction page accepting a
 * request. Each failing check except the last shows its own system message and stops.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NAuction
{
using NGameObject;
using NGameProcess.NField.NHandler.NControl;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NPerform.NGame.NAuction;
using NGameProcess.NField.NFunction.NUI;
using Static = NGameObject.NObject.Static;

public class Auction : IHandler
{
    public Auction()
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
        Field Field = Static.Instance.Field;

        Item item = Field.ItemInfoPopup.FocusItem;

        //최대 관리 제한 갯수 체크
        int totalTradeItemSize = Logic.Static.Entity.User.Auction.TotalTradeItemSpaceSize;
        int currentTradeItemSize = Logic.Static.Entity.User.Auction.TradeSellItemTree.Count;

        bool isAble = true;
        // The item may be listed only while fewer items are listed than there are spaces; with 10
        // spaces and 10 listed, 10 <= 10 blocks it.
        if (totalTradeItemSize <= currentTradeItemSize)
        {
            isAble = false;
        }

        if (!isAble)
        {
            SystemMessage.Notify("Auction_MaxTradeSpaceSizeOver");
            return;
        }

        if (!item.Base.Flyweight.Trade)
        {
            SystemMessage.Notify("Auction_ImpossibleTradeItem");
            return;

        }

        //!  퀵슬롯에 등록된 아이템은 경매판매 불가
        global::System.Collections.Generic.Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> quickSlotItemTree =
            Logic.Static.Entity.User.QuickSlot.ItemTree;

        // ContainsKey guards the indexer against a missing slot. The comparison is by flyweight,
        // so any item of the same kind held in the quick slot blocks the sale.
        if (quickSlotItemTree.ContainsKey(0) && item.Base.Flyweight == quickSlotItemTree[0])
        {
            SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
            return;        
        }

        if (quickSlotItemTree.ContainsKey(1) && item.Base.Flyweight == quickSlotItemTree[1])
        {
            SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
            return;  
        }

        // The sealed check applies only to items whose flyweight has equip data.
        if(!item.Base.Flyweight.Equip.Null)
        {
            if (item.Equip.IsSealed)
            {
                SystemMessage.Notify("Auction_CanNotSellSealedItem");
                return;
            }
        }
       
        // A false result returns here without a message of its own.
        if (!Field.Auction.CanUseResponse(true))
        {
            return;
        }

        Logic.NPerform.NGame.NAuction.QA_ItemSalesStandardPrice.Send(item.Base.ItemNo);
    }
}

}
