namespace ClientLogic.Table.NFlyweight.NWares
{
    public class Wares
    {
        /// <summary>
        /// The store types a store-open request names.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// The crystal shop's products.
            /// </summary>
            public const int Product = 1;
        }
    }
}
