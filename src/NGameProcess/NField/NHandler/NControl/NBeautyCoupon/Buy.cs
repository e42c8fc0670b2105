/*
 * On release, opens the beauty coupon confirm popup for the shop's focused entry, passing the
 * player's gender and the coupon item handle. It does nothing when no beauty shop object exists.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyCoupon
{
  using NTable = Logic.NTable;

  public class Buy : NBase.NObject.IHandler
  {
    public Buy()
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
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      if (field.BeautyShop == null)
      {
        return;
      }

      NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShop.FocusBeautyShop;
      // Only the exact gender code "Male" counts as male; any other code is passed as not male.
      bool isMale = Logic.Static.Entity.User.Property.Player.Gender.Code.Value == "Male" ? true : false;
      ulong itemHandle = field.BeautyShop.CouponItemHandle;
      NGameProcess.NField.NFunction.BeautyCoupon.OpenConfirmPopup(itemFlyweight, isMale, true, itemHandle);
    }
  }
}
