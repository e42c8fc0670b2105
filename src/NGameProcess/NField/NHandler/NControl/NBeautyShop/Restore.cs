/*
 * Passes a release on the beauty shop restore control to BeautyShop.Restore. The other press
 * events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShop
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
      NGameProcess.NField.NFunction.BeautyShop.Restore();
    }
  }
}
