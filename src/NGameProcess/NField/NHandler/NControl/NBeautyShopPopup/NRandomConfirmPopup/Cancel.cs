/*
 * Cancelling the random confirm popup closes it through BeautyShop.ClosePopup, and no customize
 * request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NRandomConfirmPopup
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
