/*
 * Closes the beauty shop buy popup on release through BeautyShop.CloseBuyPopup. Down, long-down
 * and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopBuyPopup
{
  using NGameProcess.NField.NFunction;

  public class Close : NBase.NObject.IHandler
  {
    public Close()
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
      NGameProcess.NField.NFunction.BeautyShop.CloseBuyPopup();
    }
  }
}
