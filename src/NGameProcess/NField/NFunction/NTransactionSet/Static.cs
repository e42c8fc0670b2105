/*
 * Keeps one shared registry that maps each transaction bag type to a single IBag instance, built
 * once in the private constructor. GetBag looks a type up and remembers it as the current Type.
 * Tree hands out the dictionary itself.
 */
using System.Collections.Generic;
using NGameObject.NObject.NField.NControl.NTransactionSet;


namespace NGameProcess.NField.NFunction.NTransactionSet
{
    public class Static
    {
        /// <summary>
        /// Stays Suit until the first successful GetBag call.
        /// </summary>
        NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType type = NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit;
        static Static instance = new Static();
        Dictionary<NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType, IBag> tree = new Dictionary<NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType, IBag>();

        /// <summary>
        /// Registers ten bag types, each exactly once, because Dictionary.Add throws if a key is
        /// added twice.
        /// </summary>
        Static()
        {
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit, new NBag.SuitBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Storage, new NBag.StorageBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Shop, new NBag.ShopBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.GoldLeaf, new NBag.GoldLeafBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Disassemble, new NBag.DisassembleBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.EventCoinShop, new NBag.EventCoinShopBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelCombine, new NBag.JewelCombineBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelTransform, new NBag.JewelTransformBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Mureung, new NBag.MureungBag());
            tree.Add(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.GoldApplePieceShop, new NBag.GoldApplePieceShopBag());
        }

        public static Static Instance
        {
            get { return instance; }
        }

        public NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Returns the live dictionary, so entries added or removed by callers change what GetBag
        /// finds.
        /// </summary>
        public Dictionary<NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType, IBag> Tree
        {
            get { return tree; }
        }

        public IBag GetBag(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType type)
        {
            // For an unregistered type, GetBag leaves a breadcrumb, returns null and leaves Type
            // unchanged.
            if (tree.ContainsKey(type) == false)
            {
                Swift.Infra.Trace.Breadcrumb("This type is not defined to tree // type : " + type);
                return null;
            }
            // Type changes only on success, so it always names a registered bag.
            this.type = type;
            return tree[type];
        }
    }
}
