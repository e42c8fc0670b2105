/*
 * Carries the data of one item offered for sale, and exposes the attached control cast by `as` to
 * the sell-item type, which yields null when the control is another type.
 */
namespace NGameObject.NObject.NField.NControl
{
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

    public class SellItemInfo : AObjectControl
    {
        new public NGameObject.NControl.SellItemInfo Control
        {
            get { return this.GetControl() as NGameObject.NControl.SellItemInfo; }
        }

        public BinaryFlyweight itemFlyweight;
        public ushort index;
        public int shopFlyIndex;
        public ulong itemNo;
        public int stackCount;
        public int price;
    }
}
