/*
 * Acknowledging the success popup branches on the main interface's BeautyShopSkip flag. When the
 * flag is set, it reads the focused entry, order, gender and time, closes the popup and the random
 * effect, and sends another customize-shape request. Otherwise it closes the popup, the buy popup,
 * the random effect and the shop.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NSuccessPopup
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
      if (NGameObject.NObject.Static.Instance.Field.MainInterface.Control.BeautyShopSkip == true)
      {
        // These values are read into locals before the popups are closed below.
        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShopPopup.FocusFlyweight;
        System.DateTime focusDateTime = field.BeautyShopPopup.FocusDateTime;
        int dataOrder = field.BeautyShopPopup.SelectOrder;
        bool isMale = field.BeautyShopPopup.IsMale;

        NGameProcess.NField.NFunction.BeautyShop.ClosePopup();
        NGameProcess.NField.NFunction.BeautyShop.CloseRandomEffect();

        Logic.NPerform.NGame.NUser.QA_CustomizeShape.Send((ushort)itemFlyweight.Expiration.Index.Value, (ushort)dataOrder, isMale, false, 0, focusDateTime);
        return;
      }

      NGameProcess.NField.NFunction.BeautyShop.ClosePopup();
      NGameProcess.NField.NFunction.BeautyShop.CloseBuyPopup();
      NGameProcess.NField.NFunction.BeautyShop.CloseRandomEffect();
      NGameProcess.NField.NFunction.BeautyShop.Close();
    }
  }
}
