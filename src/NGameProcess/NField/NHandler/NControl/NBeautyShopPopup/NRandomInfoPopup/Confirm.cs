/*
 * After the random info notice, a release closes that popup. It then opens the buy popup for the
 * shop's focused entry with order 0 and the player's gender.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NRandomInfoPopup
{
  using NGameProcess.NField.NFunction;
  using NTable = Logic.NTable;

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
      // The popup is closed first, so it closes even when the shop check below returns early.
      NGameProcess.NField.NFunction.BeautyShop.ClosePopup();

      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      if (field.BeautyShop == null)
      {
        return;
      }

      NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShop.FocusBeautyShop;
      bool isMale = Logic.Static.Entity.User.Property.Player.Gender.Code.Value == "Male" ? true : false;

      NGameProcess.NField.NFunction.BeautyShop.OpenBuyPopup(itemFlyweight, 0, isMale);
    }
  }
}
