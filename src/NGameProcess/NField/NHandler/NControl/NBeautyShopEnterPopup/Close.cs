/*
 * Works the same as cancel: a release closes the enter popup through CloseEnterPopup, and the shop
 * is not entered.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopEnterPopup
{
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
      NGameProcess.NField.NFunction.BeautyShop.CloseEnterPopup();
    }
  }
}
