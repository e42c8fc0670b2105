namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon
{
    /// <summary>
    /// Prices shared by the catalog pages.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The price a crystal shop entry sells at now: the discounted price the shop table
        /// holds, which the server sets for hot time sales as for any other discount.
        /// </summary>
        public static int GetHottimeDCPrice(Logic.NTable.NDynamic.CristalShop cristalShop)
        {
            return cristalShop.discountPrice;
        }
    }
}
