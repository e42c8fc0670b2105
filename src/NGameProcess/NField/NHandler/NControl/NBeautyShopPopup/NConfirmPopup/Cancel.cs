/*
 * A release on the confirm popup's cancel control closes it through BeautyShop.ClosePopup, and no
 * request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NConfirmPopup
{
  using NGameProcess.NField.NFunction;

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
      NGameProcess.NField.NFunction.BeautyShop.ClosePopup();
    }
  }
}
