/*
 * A release on the coupon confirm popup's cancel control closes it through BeautyCoupon.ClosePopup
 * without sending anything.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NCouponConfirmPopup
{
  public class Cancel : NBase.NObject.IHandler
  {
    public Cancel()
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
      NGameProcess.NField.NFunction.BeautyCoupon.ClosePopup();
    }
  }
}
