/*
 * Holds the NPC handle and shop list flyweight a shop control works with, plus a selection list
 * created once for each instance and kept for its lifetime.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using static Logic.NTable.NFlyweight.NShop.ShopList;
    using NGameObject.NControl.NTransactionSet;
    using NGameObject.NControl;

    public class Shop : AObjectControl
    {
        new public NGameObject.NControl.Shop Control
        {
            get { return this.GetControl() as NGameObject.NControl.Shop; }
        }

        /// <summary>
        /// Reads through Control, so it throws if the attached control is not the shop type.
        /// </summary>
        public ItemShop ItemShop
        {
            get { return this.Control.ItemShop; }
        }

        public uint npcHandle;
        public Flyweight shopListFly;

        private SelectList selectList = new SelectList();

        public SelectList SelectList
        {
            get { return this.selectList; }
        }
    }
}
