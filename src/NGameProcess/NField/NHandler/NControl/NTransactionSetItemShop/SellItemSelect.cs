/*
 * Handles a tap on one entry of the shop's sell list. The entry's position is fixed when the
 * handler is built, and on release the item at that position is passed to the sell page's
 * selection logic.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using Logic.NFeature;
    using Static = NGameObject.NObject.Static;


    public class SellItemSelect : IHandler
    {
        #region :: ﾅｬｷ詝ﾎｹ ::
        /// <summary>
        /// Zero-based position of the entry this handler serves; it is set once by the constructor.
        /// </summary>
        private ushort index;


        //----------------------------------------------------------------------------------------------
        public SellItemSelect( ushort index )
        {
            this.index = index;
        }
        //----------------------------------------------------------------------------------------------
        #endregion


        #region :: IHandler ::
        //----------------------------------------------------------------------------------------------
        public void OnDown()
        {
        }

        //----------------------------------------------------------------------------------------------
        public void OnLongDown()
        {
        }

        //----------------------------------------------------------------------------------------------
        public void OnHover()
        {
        }

        //----------------------------------------------------------------------------------------------
        public void OnUp()
        {
            Field field = Static.Instance.Field;

            // Indices at or past SelectList.Count are ignored, e.g. index 3 with a count of 3
            // returns without reading the list.
            if (index >= field.Shop.ItemShop.PageSell.SelectList.Count)
            {
                return;
            }

            Item item = field.Shop.ItemShop.PageSell.SelectList.ItemList.List[index];

            if (null == item)
            {
                return;
            }

            // The item is passed to SelectSellItem with a fixed second argument of 1.
            field.Shop.ItemShop.PageSell.SelectSellItem(item, 1);
        }
        //----------------------------------------------------------------------------------------------
        #endregion
    }

}
