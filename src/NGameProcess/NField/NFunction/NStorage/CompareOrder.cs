/*
 * Orders items by the sort order found on the client-side flyweight paired with each item's
 * flyweight, ascending. Items whose flyweight has no sort order get int.MaxValue and so sort after
 * those that have one.
 */
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameProcess.NField.NFunction.NStorage {

    /// <summary>
    /// The lower, the first one
    /// </summary>
    public class CompareOrder : ICompare {
        
        public CompareOrder() {}

        private int GetOrder(BinaryFlyweight flyweight) {
            var clientFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            if (clientFlyweight.SortOrder == null) {
                // Two items without a sort order both get int.MaxValue and so compare as equal.
                return int.MaxValue;
            }
            return clientFlyweight.SortOrder.Order.Value;
        }


        public int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2) {
            int order1 = GetOrder(item1.Base.Flyweight);
            int order2 = GetOrder(item2.Base.Flyweight);
            return order1.CompareTo(order2);
        }
    }
}
