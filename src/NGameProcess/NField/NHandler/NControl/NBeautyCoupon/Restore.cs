/*
 * Passes a release on the coupon restore control to BeautyCoupon.Restore. Down, long-down and
 * hover are ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyCoupon
{
  public class Restore : NBase.NObject.IHandler
  {
    public Restore()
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
      NGameProcess.NField.NFunction.BeautyCoupon.Restore();
    }
  }
}
