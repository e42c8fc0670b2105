/*
 * Acknowledging the fail popup closes it through BeautyShop.ClosePopup. The shop and any buy popup
 * stay as they are.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NFailPopup
{
  using NGameProcess.NField.NFunction;

  public class Confirm : NBase.NObject.IHandler
  {
    public Confirm()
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
