/*
 * A release on the enter popup's cancel control closes the enter popup through CloseEnterPopup,
 * and the shop is not entered.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopEnterPopup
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
      NGameProcess.NField.NFunction.BeautyShop.CloseEnterPopup();
    }
  }
}
