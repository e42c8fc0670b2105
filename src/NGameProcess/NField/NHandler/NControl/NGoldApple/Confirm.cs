/*
 * Decides whether a gold apple purchase may go on. It compares account cash with the popup's
 * price, and the bag's coupon stack with the popup's coupon count. If either check passes, the
 * popup moves to its confirm state; otherwise the crystal shortage popup opens.
 */
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase;
using NObject = NGameObject.NObject;


namespace NGameProcess.NField.NHandler.NControl.NGoldApple
{
    public class Confirm : NBase.NObject.IHandler
    {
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
            NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            bool isCashCharge = CheckCash();
            bool isCouponValid = CheckCoupon();

            // Both checks must fail to block. For example, with 50 cash against a price of 100 but
            // 3 coupons against a need of 2, confirmation still proceeds.
            if(false == isCashCharge && false == isCouponValid)
            {
                NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.None, true);
                return;
            }

            NGameProcess.NField.NFunction.GoldApplePopup.SetConfirmPopup();
        }

        bool CheckCoupon()
        {
            NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            int couponCount = field.GoldApplePopup.couponCount;

            int stackCount = 0;
            // The coupon item index comes from config. If the item table has no entry for it, or
            // the bag's SortTree has none, stackCount stays 0.
            int couponIndex = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight bianryFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(couponIndex);
            if (bianryFlyweight != null)
            {
                Logic.NFeature.NProperty.Bag.Sort sort = null;

                if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(bianryFlyweight, out sort))
                {
                    stackCount = sort.StackCount;
                }
            }

            // Equal counts pass, so holding exactly couponCount coupons is enough; a couponCount
            // of 0 or below always passes.
            if (stackCount < couponCount)
            {
                return false;
            }

            return true;
        }

        bool CheckCash()
        {
            NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Equal cash passes too; only an amount strictly below the price fails.
            if (Logic.Static.Entity.Account.Cash < field.GoldApplePopup.price)
            {
                return false;
            }

            return true;
        }
    }
}
