/*
 * Passes a release on the coupon apply control to BeautyCoupon.Apply. The other press events do
 * nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyCoupon
{
  public class Apply : NBase.NObject.IHandler
  {
    public Apply()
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
      NGameProcess.NField.NFunction.BeautyCoupon.Apply();
    }
  }
}
