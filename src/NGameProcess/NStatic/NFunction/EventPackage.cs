using System.Collections.Generic;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;
using LocalizedProduct = NGameObject.NPurchase.LocalizedProduct;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// Refreshes every package offer after the event package table, the count limits or the
    /// store changed: each popup opens, refreshes or closes itself by its own rules.
    /// </summary>
    public static class EventPackage
    {
        public static void Update()
        {
            FirstPackagePopup.Update(false);
            GrowupPackagePopup.Update(false);
            MonthlyPackagePopup.Update(false);
            RoyalPackagePopup.Update(false);
            MonthlyChargePopup.Update(false);
            MonthlyBattlePopup.Update(false);
            CombinedPackagePopup.RefreshTab();
        }

        /// <summary>
        /// The products of the sort on sale now that the store sells, with their purchase entry
        /// and store listing; products without either are left out.
        /// </summary>
        public static List<KeyValuePair<Product, KeyValuePair<Purchase, LocalizedProduct>>> SelectProduct(ESort sort)
        {
            var result = new List<KeyValuePair<Product, KeyValuePair<Purchase, LocalizedProduct>>>();
            var productList = new List<Product>();
            Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), sort, productList);
            foreach (Product product in productList)
            {
                if (null == product) { continue; }
                Purchase purchase = Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(product.Package);
                if (null == purchase) { continue; }
                LocalizedProduct localProduct = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchase.Code);
                if (null == localProduct) { continue; }
                result.Add(new KeyValuePair<Product, KeyValuePair<Purchase, LocalizedProduct>>(product, new KeyValuePair<Purchase, LocalizedProduct>(purchase, localProduct)));
            }
            return result;
        }

        /// <summary>
        /// How many more times the product's package may be bought; -1 when it has no limit or the
        /// limit cannot be read.
        /// </summary>
        public static int GetRemainCount(Product product)
        {
            var countLimit = product.Package.CountLimit;
            int count;
            if (null == countLimit || false == CountLimit.GetCountLimit(countLimit, out count))
            {
                return -1;
            }
            return System.Math.Max(0, countLimit.Count - count);
        }

        /// <summary>
        /// Package offers open only in a field whose tutorial is done and which does not hold
        /// package updates back.
        /// </summary>
        public static bool CanShow()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            return null != field && false == field.IsLockPackageUpdate && field.TutorialManager.IsFinish;
        }
    }
}
