/*
 * Handles release on the gold apple popup's purchase button. It checks whether the account has
 * enough cash for the popup's price, or enough coupon items in the bag for its coupon count. It
 * then either opens the crystal shortage popup or hands off to GoldApplePopup.Purchase. Both
 * checks read their thresholds from the live popup on the field, so the popup must be loaded when
 * the button is released.
 */
using UnityEngine;


namespace NGameProcess.NField.NHandler.NControl.NGoldApple
{
    public class Purchase : NBase.NObject.IHandler
    {
        public Purchase()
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
            var field = NGameObject.NObject.Static.Instance.Field;

            // Both checks run before the test, and either one passing is enough to go ahead.
            bool isCash = CheckCash();
            bool isCoupon = CheckCoupon();

            if (isCash == false && isCoupon == false)
            {
                // Reached only when cash and coupons both fall short, so the purchase call below
                // is skipped.
                NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.None, true);
                return;
            }

            NGameProcess.NField.NFunction.GoldApplePopup.Purchase();
        }

        bool CheckCoupon()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            var couponCount = field.GoldApplePopup.couponCount;

            // Stays 0 when the coupon item is missing from the item table or absent from the bag,
            // so any coupon count of 1 or more then fails.
            var quantity = 0;
            var couponIndex = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;
            var item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(couponIndex);

            if (item != null)
            {
                Logic.NFeature.NProperty.Bag.Sort sort = null;

                if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item, out sort))
                {
                    quantity = sort.StackCount;
                }
            }

            // Example: a couponCount of 3 with a stack of 2 returns false, while a stack of 3 or
            // more returns true.
            if (quantity < couponCount)
            {
                return false;
            }

            return true;
        }

        bool CheckCash()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            var account = Logic.Static.Entity.Account;

            // Cash equal to the price counts as enough: with a price of 100 and cash of 100 the
            // check passes.
            if (account.Cash < field.GoldApplePopup.price)
            {
                return false;
            }

            return true;
        }
    }
}
