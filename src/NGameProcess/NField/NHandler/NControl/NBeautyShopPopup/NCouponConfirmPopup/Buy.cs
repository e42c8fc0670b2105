/*
 * A release on the coupon confirm popup's buy control calls BeautyCoupon.Send. Other press events
 * are ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NCouponConfirmPopup
{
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
      NGameProcess.NField.NFunction.BeautyCoupon.Send();
    }
  }
}
